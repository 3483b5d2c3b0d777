/*
 * Tests the level that GetOrderedBandIndex gives a new group footer in reports that already hold
 * group headers and footers, including a report with a footer and no header.
 */
using DevExpress.Xpf.Reports.UserDesigner.Helpers;
using DevExpress.XtraReports.UI;
using Xunit;

namespace DevExpress.Xpf.Reports.UserDesigner.Tests.GroupSort {
    public class GroupFooterLevelTests {
        // ShowFooter gives a new footer the level of its group's header, then places it.
        [Fact]
        public void NewFooterJoinsTheGroupOfItsHeaderOrTheFirstGroupMissingOne() {
            var report = new XtraReport();
            report.Bands.Add(new DetailBand());
            report.Bands.Add(new GroupHeaderBand { Level = 0 });
            report.Bands.Add(new GroupFooterBand { Level = 0 });
            report.Bands.Add(new GroupHeaderBand { Level = 1 });
            report.Bands.Add(new GroupHeaderBand { Level = 2 });

            var outerFooter = new GroupFooterBand { Level = 2 };
            // A footer whose level matches the header at 2 keeps that level and is placed at index
            // 5.
            Assert.Equal(5, report.GetOrderedBandIndex(outerFooter));
            Assert.Equal(2, outerFooter.Level);
            var firstFree = new GroupFooterBand { Level = 0 };
            // Level 0 already has a footer, so the new one moves to 1, the first header without a
            // footer.
            report.GetOrderedBandIndex(firstFree);
            Assert.Equal(1, firstFree.Level);
            var orphan = new GroupFooterBand { Level = 7 };
            // A level beyond every header falls to 3, one past the highest header level.
            report.GetOrderedBandIndex(orphan);
            Assert.Equal(3, orphan.Level);

            // A group that has a footer and no header is passed over, not dereferenced.
            var footerOnly = new XtraReport();
            footerOnly.Bands.Add(new GroupFooterBand { Level = 0 });
            var next = new GroupFooterBand { Level = 1 };
            footerOnly.GetOrderedBandIndex(next);
            // Level 1 is kept because level 0 already has its footer.
            Assert.Equal(1, next.Level);
        }
    }
}
