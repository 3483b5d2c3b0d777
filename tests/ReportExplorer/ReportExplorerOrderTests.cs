/*
 * Sorts controls with ControlComparer, the order the report explorer lists them in: by top, then
 * by left, with a SubBand after every other control.
 */
using System.Drawing;
using System.Linq;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraReports.UI;
using Xunit;

namespace DevExpress.Xpf.Reports.UserDesigner.Tests.ReportExplorer {
    public class ReportExplorerOrderTests {
        [Fact]
        public void ExplorerListsControlsInTabOrderAndSubBandsLast() {
            var subBand = new SubBand { BoundsF = new RectangleF(0, 0, 10, 10) };
            var lower = new XRLabel { BoundsF = new RectangleF(0, 50, 10, 10) };
            var upperRight = new XRLabel { BoundsF = new RectangleF(40, 5, 10, 10) };
            var upperLeft = new XRLabel { BoundsF = new RectangleF(0, 5, 10, 10) };
            var sorted = new XRControl[] { subBand, lower, upperRight, upperLeft }.OrderBy(x => x, new ControlComparer()).ToArray();
            // The SubBand sits highest (y 0) yet comes last; the two labels at y 5 are ordered by
            // x, 0 before 40.
            Assert.Equal(new XRControl[] { upperLeft, upperRight, lower, subBand }, sorted);
        }
    }
}
