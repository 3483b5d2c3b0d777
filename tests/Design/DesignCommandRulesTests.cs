/*
 * Checks two designer rules through static helpers on a report built in memory: which component
 * GetNextSelectionComponent picks after the selected one is deleted, and the offset
 * GetCenterOffset gives to center a group of controls in their band. The first test grows one
 * report step by step, so each later case runs with the bands, styles and components that the
 * earlier steps added.
 */
using System.ComponentModel;
using System.Drawing;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.XtraReports.UI;
using Xunit;

namespace DevExpress.Xpf.Reports.UserDesigner.Tests.Design {
    public class DesignCommandRulesTests {
        [Fact]
        public void AfterDeletingTheSelectionMovesToASiblingOrTheContainer() {
            var report = new XtraReport();
            var host = new DesignSite.DesignerHost(report);
            var detail = new DetailBand();
            report.Bands.Add(detail);
            var first = new XRLabel();
            var second = new XRLabel();
            detail.Controls.Add(first);
            detail.Controls.Add(second);
            // Two sibling labels in one band: deleting either one hands the selection to the
            // other.
            Assert.Same(second, XRSelectionHelper.GetNextSelectionComponent(report, host, first));
            Assert.Same(first, XRSelectionHelper.GetNextSelectionComponent(report, host, second));

            var header = new PageHeaderBand();
            report.Bands.Add(header);
            var table = new XRTable();
            var row = new XRTableRow();
            var cell = new XRTableCell();
            header.Controls.Add(table);
            table.Rows.Add(row);
            row.Cells.Add(cell);
            // A cell that is alone in its row skips the row and the table and falls back to the
            // band holding the table; once the row has a second cell, that sibling is chosen
            // instead.
            Assert.Same(header, XRSelectionHelper.GetNextSelectionComponent(report, host, cell));
            row.Cells.Add(new XRTableCell());
            Assert.Same(row.Cells[1], XRSelectionHelper.GetNextSelectionComponent(report, host, cell));

            var styles = new[] { new XRControlStyle(), new XRControlStyle(), new XRControlStyle() };
            foreach(var style in styles)
                report.StyleSheet.Add(style);
            // Among three styles, deleting the first or the last both pick the middle one, and a
            // style that is not in the style sheet yields the report.
            Assert.Same(styles[1], XRSelectionHelper.GetNextSelectionComponent(report, host, styles[0]));
            Assert.Same(styles[1], XRSelectionHelper.GetNextSelectionComponent(report, host, styles[2]));
            Assert.Same(report, XRSelectionHelper.GetNextSelectionComponent(report, host, new XRControlStyle()));

            // A component made by the host is picked for a stray component, but when it is itself
            // the one deleted and no other such component exists, the report is chosen.
            var dataSource = host.CreateComponent(typeof(Component));
            Assert.Same(dataSource, XRSelectionHelper.GetNextSelectionComponent(report, host, new Component()));
            Assert.Same(report, XRSelectionHelper.GetNextSelectionComponent(report, host, dataSource));
        }
        [Fact]
        public void CenteringInTheBandMovesTheSelectionAsOneBlock() {
            var report = new XtraReport();
            var detail = new DetailBand { HeightF = 100 };
            report.Bands.Add(detail);
            var left = new XRLabel { BoundsF = new RectangleF(10, 10, 100, 20) };
            var right = new XRLabel { BoundsF = new RectangleF(110, 30, 100, 20) };
            detail.Controls.Add(left);
            detail.Controls.Add(right);
            // The two labels form one block from x 10 to 210 and y 10 to 50, so its center is
            // (110, 30); the expected (215, 20) moves that center to (325, 50), the middle of the
            // 100-high band vertically.
            Assert.Equal(new PointF(215, 20), XRControlLayoutHelper.GetCenterOffset(left, new XRControl[] { left, right }));

            var line = new XRCrossBandLine { BoundsF = new RectangleF(0, 10, 50, 20) };
            report.CrossBandControls.Add(line);
            // A cross-band line moves only across: its center 25 goes to the same 325, and its
            // vertical offset stays 0.
            Assert.Equal(new PointF(300, 0), XRControlLayoutHelper.GetCenterOffset(line, new XRControl[] { line }));
        }
    }
}
