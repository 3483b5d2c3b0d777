using System.Linq;
using DevExpress.Xpf.Reports.UserDesigner.GroupSort.Native;
using DevExpress.XtraReports.UI;
using Xunit;

namespace DevExpress.Xpf.Reports.UserDesigner.Tests.GroupSort {
    public class GroupSortLevelsTests {
        static string Describe(XtraReportBase report) {
            return string.Join(" ", GroupSortItem.GetItems(report).Select(x => x.GroupField.FieldName + (x.ShowHeader ? "!" : "") + (x.ShowFooter ? "+" : "")));
        }
        // The panel lists the groups outermost first; the report keeps its group levels without gaps or twins.
        [Fact]
        public void PanelListsTheGroupsAsTheReportNumbersThem() {
            var report = new XtraReport();
            var detail = new DetailBand();
            detail.SortFields.Add(new GroupField("Date"));
            report.Bands.Add(detail);
            var country = new GroupHeaderBand();
            country.GroupFields.Add(new GroupField("Country"));
            report.Bands.Add(country);
            var city = new GroupHeaderBand { Level = 0 };
            city.GroupFields.Add(new GroupField("City"));
            report.Bands.Add(city);
            Assert.Equal(new[] { 0, 1 }, new[] { city.Level, country.Level });
            Assert.Equal("Country! City! Date", Describe(report));

            var footer = new GroupFooterBand { Level = 1 };
            report.Bands.Add(footer);
            Assert.Same(country, report.Groups.FindGroupByBand(footer).Header);
            Assert.Equal("Country!+ City! Date", Describe(report));

            country.Level = 0;
            Assert.Equal(new[] { 0, 0, 1 }, new[] { country.Level, footer.Level, city.Level });
            Assert.Equal("City! Country!+ Date", Describe(report));

            city.GroupFields.Insert(0, detail.SortFields[0]);
            Assert.Empty(detail.SortFields);
            Assert.Equal("Date City! Country!+", Describe(report));

            report.Bands.Remove(city);
            Assert.Equal(0, country.Level);
            Assert.Same(country, report.Groups.Single().Header);
        }
    }
}
