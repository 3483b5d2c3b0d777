/*
 * A level of the report's group and sort list: a group field with the level it follows (ParentId
 * is the Id of the level above it), and whether the level has a group header band of its own or
 * only sorts the records within the level above, and whether its group has a footer.
 */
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
        public bool ShowHeader {
            get { return showHeader; }
            set { SetProperty(ref showHeader, value, "ShowHeader"); }
        }
        /// <summary>
        /// Whether the level's group has a footer band.
        /// </summary>
        public bool ShowFooter {
            get {
                var group = ShowHeader ? GroupSortModifyStrategy.GetGroup(GroupField.Band.Parent as XtraReportBase, GroupField) : null;
                return group != null && group.Footer != null;
            }
        }
    }
}
