/*
 * Groups the relations whose master is one query under that query's name. It carries flags for
 * validity and for whether more relations may be added, and prunes or reorders its relations
 * through `UpdateItems`.
 */
using System.Collections.ObjectModel;
using System.Linq;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
    public class RelationGroup {
        readonly string name;
        readonly ObservableCollection<Relation> relations;

        public RelationGroup(string name) {
            this.name = name;
            this.relations = new ObservableCollection<Relation>();
        }

        public string Name {
            get { return name; }
        }

        public ObservableCollection<Relation> Relations {
            get { return relations; }
        }

        public bool IsValid { get; set; }

        public bool CanAddRelations { get; set; }

        /// <summary>
        /// Walks backwards so that `RemoveAt` does not shift indexes that are still to be visited.
        /// A relation with one or no conditions is dropped; every other relation moves its first
        /// deletable condition to the end.
        /// </summary>
        public void UpdateItems() {
            for (int i = relations.Count - 1; i >= 0; i--) {
                if (relations[i].Conditions.Count <= 1) {
                    relations.RemoveAt(i);
                } else {
                    relations[i].UpdateItems();
                }
            }
        }
    }
}
