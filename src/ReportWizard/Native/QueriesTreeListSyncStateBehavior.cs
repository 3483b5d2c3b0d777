/*
 * Keeps tree list check boxes in step with the Checked values of MasterDetailQueryModel. On
 * attach, once the tree is built, it copies every model's state onto its node. On each check
 * change it flips the model, then posts an update that copies model states onto the node's
 * ancestors and descendants. That update runs QueryChangedCommand for each of those models and
 * lastly for the toggled one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Data.TreeList;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Pages;
using DevExpress.XtraReports.Wizards;
namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Native {
    public class QueriesTreeListSyncStateBehavior : Behavior<TreeListView> {
        public static readonly DependencyProperty QueryChangedCommandProperty;
        static QueriesTreeListSyncStateBehavior() {
            var registrator = DependencyPropertyRegistrator<QueriesTreeListSyncStateBehavior>.New();
            registrator.Register(d => d.QueryChangedCommand, out QueryChangedCommandProperty, null);
        }
        /// <summary>
        /// Guards only the synchronous part of the handler. Node updates posted to the dispatcher
        /// run after it is released, and the re-entries they cause stop at the node-equals-model
        /// check.
        /// </summary>
        private readonly Locker locker = new Locker();
        public ICommand QueryChangedCommand {
            get { return (ICommand)GetValue(QueryChangedCommandProperty); }
            set { SetValue(QueryChangedCommandProperty, value); }
        }
        protected override void OnAttached() {
            base.OnAttached();
            Dispatcher.BeginInvoke(new Action(() => {
                // Flatten over Nodes reaches every level of the tree. The copy is posted so that
                // the nodes exist by the time it runs.
                AssociatedObject.Nodes.Flatten(x => x.Nodes).ForEach(x => {
                    var info = (((TreeListNodeBase)x).Content as MasterDetailQueryModel);
                    x.IsChecked = info.Checked;
                });
            }));
            AssociatedObject.NodeCheckStateChanged += OnCheckStateChanged;
        }
        protected override void OnDetaching() {
            AssociatedObject.NodeCheckStateChanged -= OnCheckStateChanged;
            base.OnDetaching();
        }
        private void OnCheckStateChanged(object sender, DevExpress.Xpf.Grid.TreeList.TreeListNodeEventArgs e) {
            locker.DoLockedActionIfNotLocked(() => {
                // This runs before the checks below, so every check change, including a re-entrant
                // one, expands its node.
                e.Node.IsExpanded = true;
                var masterDetailInfo = e.Row as MasterDetailQueryModel;
                if(masterDetailInfo == null)
                    return;
                if(e.Node.IsChecked == masterDetailInfo.Checked)
                    return;
                var check = masterDetailInfo.Checked;
                // value is true when Checked is null or true, so the model becomes false in those
                // cases and true when it was false. For example, an indeterminate (null) query
                // becomes unchecked.
                bool value = !check.HasValue || masterDetailInfo.Checked is bool && masterDetailInfo.Checked.Value;
                masterDetailInfo.Checked = !value;
                Dispatcher.BeginInvoke(new Action(() => {
                    // fromRoot is true when the model is now checked or indeterminate, and false
                    // when it is unchecked.
                    GetNodes(e.Node, masterDetailInfo.Checked == true || !masterDetailInfo.Checked.HasValue)
                        .ForEach(x => {
                            var info = (((TreeListNodeBase)x).Content as MasterDetailQueryModel);
                            x.IsChecked = info.Checked;
                            QueryChangedCommand.Execute(info);
                        });
                    e.Node.IsChecked = masterDetailInfo.Checked;
                    QueryChangedCommand.Execute(masterDetailInfo);
                }));
            });
        }
        /// <summary>
        /// Both sequences exclude the node itself. Ancestors are gathered by repeatedly following
        /// ParentNode until it is null.
        /// </summary>
        private IEnumerable<TreeListNode> GetNodes(TreeListNode node, bool fromRoot) {
            var parents = node.Yield()
                .Flatten(x => x.ParentNode.Return(p => p.Yield(), () => Enumerable.Empty<TreeListNode>())).Except(node.Yield());
            var childs = node.Yield()
                .Flatten(x => x.Nodes).Except(node.Yield());
            // Unchecking yields the reversed descendants first and then the ancestors. Otherwise
            // the reversed ancestors come first, followed by the descendants.
            if(!fromRoot)
                return childs.Reverse().Concat(parents);
            return parents.Reverse().Concat(childs);
        }
    }
}
