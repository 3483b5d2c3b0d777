/*
 * A level of the report's group and sort list: a group field with the level it follows (ParentId
 * is the Id of the level above it), and whether the level has a group header band of its own or
 * only sorts the records within the level above, and whether its group has a footer.
 */
using System.Collections.Generic;
using System.Linq;
using DevExpress.Mvvm;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.GroupSort.Native {
    public class GroupSortItem : BindableBase {
        bool showHeader;
        public GroupSortItem(int id, int parentId, GroupField groupField, bool showHeader) {
            Id = id;
            ParentId = parentId;
            GroupField = groupField;
            this.showHeader = showHeader;
        }
        public int Id { get; private set; }
        public int ParentId { get; private set; }
        public GroupField GroupField { get; private set; }
        /// <summary>
        /// Changes the level's field to the field it is given (set by the panel's view model).
        /// </summary>
        public System.Windows.Input.ICommand ChangeFieldCommand { get; set; }
        public bool ShowHeader {
            get { return showHeader; }
            set { SetProperty(ref showHeader, value, "ShowHeader"); }
        }
        /// <summary>
        /// The levels of a report, outermost first: each group header's fields (the last of them the
        /// group's own), then the detail band's sort fields; each names the level above it as its parent.
        /// </summary>
        public static IEnumerable<GroupSortItem> GetItems(XtraReportBase report) {
            var result = new List<GroupSortItem>();
            if(report == null)
                return result;
            var headers = report.Bands.OfType<GroupHeaderBand>().OrderByDescending(x => x.Level);
            var detail = report.Bands[BandKind.Detail];
            foreach(var band in headers.Cast<Band>().Concat(detail != null ? new[] { detail } : new Band[0]))
                for(int i = 0; i < band.SortFieldsInternal.Count; i++)
                    result.Add(new GroupSortItem(result.Count, result.Count - 1, band.SortFieldsInternal[i], band is GroupHeaderBand && i == band.SortFieldsInternal.Count - 1));
            return result;
        }
        /// <summary>
        /// Whether the level's group has a footer band.
        /// </summary>
        public bool ShowFooter {
            get {
                var report = ShowHeader ? GroupField.Band.Parent as XtraReportBase : null;
                var group = report != null ? report.Groups.FindGroupByBand((GroupBand)GroupField.Band) : null;
                return group != null && group.Footer != null;
            }
        }
    }
}
