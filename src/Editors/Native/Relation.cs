/*
 * Models one master-detail relation between two queries: the master and detail names and an
 * optional explicit name are fixed at construction, while the join conditions live in an
 * observable collection that views can bind to and edit. The `Name` falls back to a generated
 * value when no explicit name was given, and `UpdateItems` reorders the conditions.
 */
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.Xpf.DataAccess.Native.Editors;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
    public class Relation {
        readonly ObservableCollection<JoinEditorItem> conditions;
        readonly string masterTableName;
        readonly string detailTableName;
        readonly string name;

        public Relation(string masterTableName, string detailTableName, string name) {
            this.name = name;
            this.masterTableName = masterTableName;
            this.detailTableName = detailTableName;
            this.conditions = new ObservableCollection<JoinEditorItem>();
        }

        public Relation(string masterTableName, string detailTableName) : this(masterTableName, detailTableName, null) {
        }

        public ObservableCollection<JoinEditorItem> Conditions {
            get { return conditions; }
        }

        public string MasterTableName {
            get { return masterTableName; }
        }

        public string DetailTableName {
            get { return detailTableName; }
        }

        /// <summary>
        /// With no explicit name, the master and detail names are joined with no separator, so
        /// "Orders" and "Items" give "OrdersItems".
        /// </summary>
        public string Name {
            get { return name ?? masterTableName + detailTableName; }
        }

        public bool HasCustomName {
            get { return name != null; }
        }

        public bool IsValid { get; set; }

        /// <summary>
        /// Moves the first deletable condition to the end of the list. At least one condition must
        /// be deletable, or `First` throws `InvalidOperationException`.
        /// </summary>
        public void UpdateItems() {
            int index = Conditions.IndexOf(Conditions.First(x => x.IsDeletable));
            Conditions.Move(index, Conditions.Count - 1);
        }

        public bool CanAdd() {
            return conditions.Any(x => x.IsDeletable);
        }
    }
}
