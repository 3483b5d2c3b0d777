// A control on the design surface is named by its design site: a rename there is the control's name and what is saved.
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Xpf.Reports.UserDesigner.Native;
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
            // A parameter renamed in its Name row (its site) is saved under its new name too.
            var parameter = (DevExpress.XtraReports.Parameters.Parameter)host.CreateComponent(typeof(DevExpress.XtraReports.Parameters.Parameter));
            report.Parameters.Add(parameter);
            parameter.Site.Name = "year";
            var loaded = DefaultReportSerializer.Deserialize(DefaultReportSerializer.Serialize(report));
            Assert.Equal("sumLabel", loaded.Bands.OfType<DetailBand>().Single().Controls.Cast<XRControl>().Single().Name);
            Assert.Equal("year", loaded.Parameters.Single().Name);
        }
        // The designer joins each item as it attaches (a band's controls before the next band's): an unnamed one is named then.
        static void Join(IComponent component, DesignSite.DesignerHost host) {
            DesignSite.EnableDesignMode(component, false, host);
            if(string.IsNullOrEmpty(component.Site.Name))
                component.AssignName(host);
            ((DesignSite)component.Site).OnAddToDesignerHost();
        }
        [Fact]
        public void AnUnnamedControlJoiningFirstLeavesALoadedControlItsName() {
            var report = new XtraReport();
            var header = new ReportHeaderBand { Name = "header" };
            var unnamed = new XRLabel();
            header.Controls.Add(unnamed);
            var detail = new DetailBand { Name = "detail" };
            var loaded = new XRLabel { Name = "label1" };
            detail.Controls.Add(loaded);
            report.Bands.Add(header);
            report.Bands.Add(detail);
            var host = new DesignSite.DesignerHost(report);
            DesignSite.EnableDesignMode(report, false, host);
            foreach(IComponent component in new IComponent[] { unnamed, header, loaded, detail })
                Join(component, host);
            Assert.Equal("label1", loaded.Name);
            Assert.Equal("label2", unnamed.Name);
        }
        [Fact]
        public void EachNewStyleGetsItsOwnNameOnItsSite() {
            var report = new XtraReport();
            var host = new DesignSite.DesignerHost(report);
            DesignSite.EnableDesignMode(report, false, host);
            var shown = new List<string>();
            foreach(var style in new[] { new XRControlStyle(), new XRControlStyle() }) {
                report.StyleSheet.Add(style);
                DesignSite.EnableDesignMode(style, true, host);
                ((DesignSite)style.Site).NameOwner = shown.Add;
                Join(style, host);
            }
            Assert.Equal(new[] { "controlStyle1", "controlStyle2" }, shown);
            Assert.Equal(shown, report.StyleSheet.Select(x => x.Name));
        }
    }
}
