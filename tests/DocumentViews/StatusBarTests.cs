// The status bar of a document names the selected item with its location and size; a table cell is named in its row.
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.XtraReports.UI;
using Xunit;

namespace DevExpress.Xpf.Reports.UserDesigner.Tests.DocumentViews {
    public class StatusBarTests {
        [Fact]
        public void SelectedControlShowsItsRoundedBoundsAndCellsTheirRow() {
            var report = new XtraReport();
            var band = new DetailBand();
            report.Bands.Add(band);
            var host = new DesignSite.DesignerHost(report);
            var label = (XRLabel)host.CreateComponent(typeof(XRLabel));
            band.Controls.Add(label);
            label.LeftF = 10.4f; label.TopF = 20.6f; label.WidthF = 100; label.HeightF = 25;
            // GetStatusInfo starts with the site name and rounds the bounds to whole numbers: 10.4
            // gives 10 and 20.6 gives 21, and the size 100 by 25 closes the text.
            var info = StatusInfoHelper.GetStatusInfo(label);
            Assert.StartsWith("label1 {", info);
            Assert.Contains(":10,21 ", info);
            Assert.EndsWith(":100,25 }", info);

            var table = (XRTable)host.CreateComponent(typeof(XRTable));
            var row = (XRTableRow)host.CreateComponent(typeof(XRTableRow));
            var cell = (XRTableCell)host.CreateComponent(typeof(XRTableCell));
            band.Controls.Add(table);
            table.Rows.Add(row);
            row.Cells.Add(cell);
            // A table cell is named by its row's site name, a dot, then its own site name.
            Assert.StartsWith(row.Site.Name + "." + cell.Site.Name + " {", StatusInfoHelper.GetStatusInfo(cell));
            // A cell that is neither sited nor placed in a row yields an empty string.
            Assert.Equal(string.Empty, StatusInfoHelper.GetStatusInfo(new XRTableCell()));
        }
    }
}
