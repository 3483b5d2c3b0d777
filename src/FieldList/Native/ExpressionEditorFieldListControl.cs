/*
 * Shows field list nodes in a templated TreeView and keeps the tree's selection and the
 * SelectedItem dependency property in step, in both directions. Selecting in the tree writes
 * SelectedItem. A change of SelectedItem, and each template application, runs SelectTreeItem,
 * which walks the node's Parent chain and expands each ancestor before selecting the node. The
 * commands and the child-nodes selector are only held as properties here, for the template to
 * bind.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.PropertyGrid;

namespace DevExpress.Xpf.Reports.UserDesigner.FieldList.Native {
    public class ExpressionEditorFieldListControl : Control {
        public static readonly DependencyProperty NodesProperty;
        public static readonly DependencyProperty NodesDoubleClickCommandProperty;
        public static readonly DependencyProperty NodesClickCommandProperty;
        public static readonly DependencyProperty SelectedItemProperty;
        public static readonly DependencyProperty ChildNodesSelectorProperty;

        /// <summary>
        /// Of the five registered properties, only SelectedItem has a change callback, and it
        /// pushes the new value into the tree.
        /// </summary>
        static ExpressionEditorFieldListControl() {
            var dependencyPropertyRegistrator = DependencyPropertyRegistrator<ExpressionEditorFieldListControl>.New();
            dependencyPropertyRegistrator
                .Register(d => d.Nodes, out NodesProperty, (IEnumerable<FieldListNodeBase>)null)
                .Register(d => d.NodesDoubleClickCommand, out NodesDoubleClickCommandProperty, (ICommand<string>)null, null)
                .Register(d => d.NodesClickCommand, out NodesClickCommandProperty, (ICommand<FieldListNodeBase>)null, null)
                .Register(d => d.SelectedItem, out SelectedItemProperty, (FieldListNodeBase)null, d => d.SelectTreeItem())
                .Register(d => d.ChildNodesSelector, out ChildNodesSelectorProperty, (IChildNodesSelector)null, null)
                .OverrideDefaultStyleKey();
        }
        public IEnumerable<FieldListNodeBase> Nodes { get { return (IEnumerable<FieldListNodeBase>)GetValue(NodesProperty); } set { SetValue(NodesProperty, value); } }
        public ICommand<string> NodesDoubleClickCommand { get { return (ICommand<string>)GetValue(NodesDoubleClickCommandProperty); } set { SetValue(NodesDoubleClickCommandProperty, value); } }
        public ICommand<FieldListNodeBase> NodesClickCommand { get { return (ICommand<FieldListNodeBase>)GetValue(NodesClickCommandProperty); } set { SetValue(NodesClickCommandProperty, value); } }
        public FieldListNodeBase SelectedItem { get { return (FieldListNodeBase)GetValue(SelectedItemProperty); } set { SetValue(SelectedItemProperty, value); } }
        public IChildNodesSelector ChildNodesSelector { get { return (IChildNodesSelector)GetValue(ChildNodesSelectorProperty); } set { SetValue(ChildNodesSelectorProperty, value); } }
        /// <summary>
        /// Taken from the template's PART_Tree. It stays null until a template with that part is
        /// applied, and SelectTreeItem does nothing while it is null.
        /// </summary>
        TreeView tree;
        public override void OnApplyTemplate() {
            base.OnApplyTemplate();
            tree = GetTemplateChild("PART_Tree") as TreeView;
            // A tree item that is not a FieldListNodeBase sets SelectedItem to null.
            if(tree != null) tree.SelectedItemChanged += (s, e) => SelectedItem = e.NewValue as FieldListNodeBase;
            // SelectedItem may have been set before the template existed, so it is pushed to the
            // new tree now.
            SelectTreeItem();
        }
        // The selected node is selected in the tree, the nodes above it expanded.
        void SelectTreeItem() {
            if(tree == null || SelectedItem == null) return;
            var path = new Stack<FieldListNodeBase>();
            // Pushing from the selected node up to the root leaves the root on top, so the pops go
            // top-down: for A > B > C the loop visits A, then B, then C.
            for(var node = SelectedItem; node != null; node = node.Parent) path.Push(node);
            ItemsControl items = tree;
            while(path.Count > 0) {
                var node = path.Pop();
                var container = items.ItemContainerGenerator.ContainerFromItem(node) as TreeViewItem;
                // With no container, items stays at this level and the next node is looked up
                // there.
                if(container == null) continue;
                if(path.Count == 0) container.IsSelected = true;
                else { container.IsExpanded = true; container.UpdateLayout(); }
                items = container;
            }
        }
    }
}
