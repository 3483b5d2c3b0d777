// A control on the design surface is named by its design site: a rename there is the control's name and what is saved.
using System.Linq;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.XtraReports.UI;
using Xunit;

namespace DevExpress.Xpf.Reports.UserDesigner.Tests.Design {
    public class ControlNamesTests {
        [Fact]
        public void RenamedSiteNamesTheControlAndTheSavedLayout() {
            var report = new XtraReport();
            var band = new DetailBand();
            report.Bands.Add(band);
            var host = new DesignSite.DesignerHost(report);
            var label = (XRLabel)host.CreateComponent(typeof(XRLabel));
            band.Controls.Add(label);
            Assert.Equal("label1", label.Name);
            label.Site.Name = "totalLabel";
            Assert.Equal("totalLabel", label.Name);
            label.Name = "sumLabel";
            Assert.Equal("sumLabel", label.Site.Name);
            DesignSite.DoWithRuntimeProperties(new[] { label }, x => Assert.Equal("sumLabel", label.Name));
            var loaded = DefaultReportSerializer.Deserialize(DefaultReportSerializer.Serialize(report));
            Assert.Equal("sumLabel", loaded.Bands.OfType<DetailBand>().Single().Controls.Cast<XRControl>().Single().Name);
        }
    }
}
