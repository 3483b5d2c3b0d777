using System.Linq;
using DevExpress.Xpf.Reports.UserDesigner.GroupSort.Native;
using DevExpress.XtraReports.UI;
using Xunit;

namespace DevExpress.Xpf.Reports.UserDesigner.Tests.GroupSort {
    public class GroupSortLevelsTests {
        static string Describe(XtraReportBase report) {
            return string.Join(" ", GroupSortItem.GetItems(report).Select(x => x.GroupField.FieldName + (x.ShowHeader ? "!" : "") + (x.ShowFooter ? "+" : "")));
        }
        static GroupHeaderBand Header(XtraReport report, int level, params string[] fields) {
            var header = new GroupHeaderBand { Level = level };
            foreach(var field in fields)
                header.GroupFields.Add(new GroupField(field));
            report.Bands.Add(header);
            return header;
        }
        // The strategy's steps: a new band item's level binding writes its default, then the band's own level;
        // ShowHeader adds the band, then sets it one level out of the field's band; ReplaceGroups takes the inner
        // header out and back in; undo runs the steps back.
        [Fact]
        public void ShowHeaderAndMoveDownPlaceTheGroupsAndUndoRestores() {
            var report = new XtraReport();
            var detail = new DetailBand();
            detail.SortFields.Add(new GroupField("Date"));
            report.Bands.Add(detail);
            var country = Header(report, 0, "Country");
            var city = Header(report, 0, "Zip", "City");
            Assert.Equal("Country! Zip City! Date", Describe(report));

            var zip = new GroupHeaderBand();
            zip.Level = 0;
            zip.Level = -1;
            report.Bands.Add(zip);
            zip.Level = city.LevelInternal + 1;
            city.SortFieldsInternal.Take(1).Reverse().ToList().ForEach(x => zip.GroupFields.Insert(0, x));
            Assert.Equal(new[] { 2, 1, 0 }, new[] { country.Level, zip.Level, city.Level });
            Assert.Equal("Country! Zip! City! Date", Describe(report));
            zip.GroupFields.Reverse().ToList().ForEach(x => city.SortFieldsInternal.Insert(0, x));
            zip.Level = 2;
            report.Bands.Remove(zip);
            Assert.Equal("Country! Zip City! Date", Describe(report));

            var countryFooter = new GroupFooterBand { Level = 1 };
            var cityFooter = new GroupFooterBand { Level = 0 };
            report.Bands.Add(countryFooter);
            report.Bands.Add(cityFooter);
            Assert.Equal("Country!+ Zip City!+ Date", Describe(report));
            for(int undo = 0; undo < 2; undo++) {
                report.Bands.Remove(city);
                Assert.Equal(0, country.Level);
                report.Bands.Add(city);
                if(undo == 1)
                    city.LevelInternal = country.LevelInternal;
                Assert.Equal(undo == 0 ? "Zip City!+ Country!+ Date" : "Country!+ Zip City!+ Date", Describe(report));
                Assert.Equal(city.Level, cityFooter.Level);
            }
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
