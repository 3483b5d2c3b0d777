using System.Linq;
using DevExpress.Xpf.Reports.UserDesigner.GroupSort.Native;
using DevExpress.XtraReports.UI;
using Xunit;

namespace DevExpress.Xpf.Reports.UserDesigner.Tests.GroupSort {
    public class GroupSortLevelsTests {
        // The strategy and the view model hold the report's diagram item, a WPF control that doesn't load under
        // Mono: the panel's list, which their moves walk by Id and ParentId, is tested on the report's bands.
        [Fact]
        public void PanelListsEachLevelOutermostFirstWithItsHeaderAndFooter() {
            var report = new XtraReport();
            var detail = new DetailBand();
            detail.SortFields.Add(new GroupField("Date"));
            detail.SortFields.Add(new GroupField("Amount", XRColumnSortOrder.Descending));
            report.Bands.Add(detail);
            var city = new GroupHeaderBand { Level = 0 };
            city.GroupFields.Add(new GroupField("Zip"));
            city.GroupFields.Add(new GroupField("City"));
            report.Bands.Add(city);
            var country = new GroupHeaderBand { Level = 1 };
            country.GroupFields.Add(new GroupField("Country"));
            report.Bands.Add(country);
            report.Bands.Add(new GroupFooterBand { Level = 1 });

            var items = GroupSortItem.GetItems(report).ToList();
            Assert.Equal(new[] { "Country", "Zip", "City", "Date", "Amount" }, items.Select(x => x.GroupField.FieldName));
            Assert.Equal(new[] { true, false, true, false, false }, items.Select(x => x.ShowHeader));
            Assert.Equal(new[] { true, false, false, false, false }, items.Select(x => x.ShowFooter));
            Assert.Equal(items.Select(x => x.Id - 1), items.Select(x => x.ParentId));
            Assert.Same(city, items[1].GroupField.Band);
            Assert.Same(detail, items[4].GroupField.Band);
        }
    }
}
