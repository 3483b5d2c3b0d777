using System.Linq;
using DevExpress.Xpf.Native;
using DevExpress.Xpf.Reports.UserDesigner.Extensions;
using DevExpress.XtraReports.UI;
using Xunit;

namespace DevExpress.Xpf.Reports.UserDesigner.Tests.Storage {
    public class ReportSerializationTests {
        public class InvoiceReport : XtraReport {
        }
        static XtraReport CreateReport() {
            var report = new XtraReport { Name = "Invoice" };
            var detail = new DetailBand { Name = "Detail", HeightF = 40 };
            detail.Controls.Add(new XRLabel { Name = "TotalLabel", Text = "Total" });
            report.Bands.Add(detail);
            return report;
        }
        [Fact]
        public void PredefinedStoreServesReportsByNameAndFirstEntryWins() {
            var collection = new PredefinedReportCollection {
                new PredefinedReport { ReportName = "Invoice", Type = typeof(InvoiceReport) },
                new PredefinedReport { ReportName = "Invoice", Type = typeof(XtraReport) },
            };
            var store = new PredefinedReportsStore(collection);
            Assert.Equal(new[] { "Invoice", "Invoice" }, store.GetKeys());
            XtraReport first = store.GetItem("Invoice");
            Assert.IsType<InvoiceReport>(first);
            Assert.NotSame(first, store.GetItem("Invoice"));
            Assert.Null(store.GetItem("Missing"));
            ReportInfo info = store.GetMetadata("Invoice");
            Assert.Equal("Invoice", info.Name);
            Assert.True(info.IsReadOnly);
            Assert.Null(store.GetMetadata("Missing"));
        }
    }
}
