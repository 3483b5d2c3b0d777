/*
 * Tree list behavior that reacts to node changes. When a node holding a
 * MasterDetailFieldsCollectionModel is added, it selects that node's content and expands its whole
 * subtree. When any node is removed, it refreshes the rows.
 */
using System;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;
using DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Pages.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Native {
    public class FieldsTreeListStateBehavior : Behavior<TreeListView> {
        protected override void OnAttached() {
            base.OnAttached();
            AssociatedObject.NodeChanged += AssociatedObject_NodeChanged;
        }
        protected override void OnDetaching() {
            AssociatedObject.NodeChanged -= AssociatedObject_NodeChanged;
            base.OnDetaching();
        }
        void AssociatedObject_NodeChanged(object sender, TreeListNodeChangedEventArgs e) {
            var node = e.Node;
            if(e.ChangeType == DevExpress.Data.TreeList.NodeChangeType.Add && node.Content is MasterDetailFieldsCollectionModel) {
                // The selection and expansion are posted to the dispatcher, so they run after this
                // change handler has returned rather than in the middle of the add.
                Dispatcher.BeginInvoke(new Action(() => {
                    AssociatedObject.DataControl.SelectedItem = e.Node.Content;
                    e.Node.ExpandAll();
                }));
            }
            if(e.ChangeType == DevExpress.Data.TreeList.NodeChangeType.Remove) {
                Dispatcher.BeginInvoke(new Action(() => {
                    AssociatedObject.UpdateRows();
                }));
            }
        }
    }
}
