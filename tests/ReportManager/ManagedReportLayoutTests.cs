// The manager's stored layouts: an embedded subreport comes back whole, a report class's own bands once.
using System.Linq;
using DevExpress.Xpf.Native;
using DevExpress.XtraReports.UI;
using Xunit;

namespace DevExpress.Xpf.Reports.UserDesigner.Tests.ReportManager {
    public class ManagedReportLayoutTests {
        public class PredefinedInvoice : XtraReport {
            public PredefinedInvoice() {
                var detail = new DetailBand { Name = "Detail" };
                detail.Controls.Add(new XRLabel { Name = "Total", Text = "Total" });
                Bands.Add(detail);
            }
        }
        [Fact]
        public void EmbeddedSubreportIsSavedWholeAndLoadsBack() {
            var inner = new XtraReport { Name = "Lines" };
            var innerDetail = new DetailBand { Name = "Detail" };
            innerDetail.Controls.Add(new XRLabel { Name = "Amount", Text = "Amount" });
            inner.Bands.Add(innerDetail);
            var report = new XtraReport { Name = "Invoice" };
            var detail = new DetailBand { Name = "Detail" };
            detail.Controls.Add(new XRSubreport { Name = "LinesSubreport", ReportSource = inner });
            report.Bands.Add(detail);
            var serializer = new PersistentReportSerializer();
            XtraReport loaded = serializer.Load(serializer.Save(report));
            XtraReport source = loaded.AllControls<XRSubreport>().Single().ReportSource;
            Assert.NotNull(source);
            Assert.NotSame(inner, source);
            Assert.Equal("Lines", source.Name);
            Assert.Equal("Amount", source.AllControls<XRLabel>().Single().Text);
        }
        [Fact]
        public void ReportClassThatAddsItsBandsLoadsThemOnce() {
            var serializer = new PersistentReportSerializer();
            XtraReport loaded = serializer.Load(serializer.Save(new PredefinedInvoice()));
            Assert.IsType<PredefinedInvoice>(loaded);
            Assert.Single(loaded.Bands.OfType<DetailBand>());
            Assert.Equal("Total", loaded.AllControls<XRLabel>().Single().Text);
        }
    }
}
