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

        static ExpressionEditorFieldListControl() {
            var dependencyPropertyRegistrator = DependencyPropertyRegistrator<ExpressionEditorFieldListControl>.New();
            dependencyPropertyRegistrator
                .Register(d => d.Nodes, out NodesProperty, (IEnumerable<FieldListNodeBase>)null)
                .Register(d => d.NodesDoubleClickCommand, out NodesDoubleClickCommandProperty, (ICommand<string>)null, null)
                .Register(d => d.NodesClickCommand, out NodesClickCommandProperty, (ICommand<FieldListNodeBase>)null, null)
                .Register(d => d.SelectedItem, out SelectedItemProperty, (FieldListNodeBase)null, null)
                .Register(d => d.ChildNodesSelector, out ChildNodesSelectorProperty, (IChildNodesSelector)null, null)
                .OverrideDefaultStyleKey();
        }
        public IEnumerable<FieldListNodeBase> Nodes { get { return (IEnumerable<FieldListNodeBase>)GetValue(NodesProperty); } set { SetValue(NodesProperty, value); } }
        public ICommand<string> NodesDoubleClickCommand { get { return (ICommand<string>)GetValue(NodesDoubleClickCommandProperty); } set { SetValue(NodesDoubleClickCommandProperty, value); } }
        public ICommand<FieldListNodeBase> NodesClickCommand { get { return (ICommand<FieldListNodeBase>)GetValue(NodesClickCommandProperty); } set { SetValue(NodesClickCommandProperty, value); } }
        public FieldListNodeBase SelectedItem { get { return (FieldListNodeBase)GetValue(SelectedItemProperty); } set { SetValue(SelectedItemProperty, value); } }
        public IChildNodesSelector ChildNodesSelector { get { return (IChildNodesSelector)GetValue(ChildNodesSelectorProperty); } set { SetValue(ChildNodesSelectorProperty, value); } }
    }
}
