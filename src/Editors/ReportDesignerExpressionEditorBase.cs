/*
 * Abstract WPF control that hosts the report designer's expression editor for the object in
 * ContextInstance. Once both ContextInstance and ReportModel are non-null, UpdateEditorLogic
 * publishes two values. EditorLogicFunc is a factory that creates subclass logic for a given
 * IExpressionEditor. SetExpressionEditorCoreControlsAction, given the editor's visual root, adds a
 * field list next to the input-parameters list box and captures the description edit. The logic
 * reaches those controls through getter lambdas, so it sees them even if the action runs after the
 * logic is created. Subclasses supply the data source, data member, logic and field-list selector.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using DevExpress.Data.ExpressionEditor;
    using DevExpress.DataAccess.Wizard.Services;
    using DevExpress.Mvvm;
    using DevExpress.Mvvm.UI;
    using DevExpress.Mvvm.UI.Native;
    using DevExpress.Xpf.Core;
    using DevExpress.Xpf.Editors;
    using DevExpress.Xpf.Grid;
    using DevExpress.Xpf.Reports.UserDesigner.FieldList;
    using DevExpress.Xpf.Reports.UserDesigner.FieldList.Native;
    using DevExpress.Xpf.Reports.UserDesigner.GroupSort.Native;
    using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtension;
    using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
    using DevExpress.XtraReports.Native;
    using DevExpress.Data;
    using DevExpress.XtraReports.UI;
    using DevExpress.Mvvm.Native;
    public abstract class ReportDesignerExpressionEditorBase : Control {
        public static readonly DependencyProperty EditValueProperty;
        public static readonly DependencyProperty ContextInstanceProperty;
        public static readonly DependencyProperty ReportModelProperty;
        static readonly DependencyPropertyKey EditorLogicFuncPropertyKey;
        public static readonly DependencyProperty EditorLogicFuncProperty;
        static readonly DependencyPropertyKey SetExpressionEditorCoreControlsActionPropertyKey;
        public static readonly DependencyProperty SetExpressionEditorCoreControlsActionProperty;
        static readonly DependencyPropertyKey NodesDoubleClickCommandPropertyKey;
        public static readonly DependencyProperty NodesDoubleClickCommandProperty;
        /// <summary>
        /// The read-only properties can only be set through their private keys, which the private
        /// setters below use.
        /// </summary>
        static ReportDesignerExpressionEditorBase() {
            var registrator = DependencyPropertyRegistrator<ReportDesignerExpressionEditorBase>.New();
            registrator.RegisterReadOnly(d => d.EditorLogicFunc, out EditorLogicFuncPropertyKey, out EditorLogicFuncProperty, null);
            registrator.RegisterReadOnly(d => d.SetExpressionEditorCoreControlsAction, out SetExpressionEditorCoreControlsActionPropertyKey, out SetExpressionEditorCoreControlsActionProperty, null);
            registrator.RegisterReadOnly(d => d.NodesDoubleClickCommand, out NodesDoubleClickCommandPropertyKey, out NodesDoubleClickCommandProperty, null);
            // EditValue binds two-way by default, so a plain binding writes edited text back.
            registrator.Register(d => d.EditValue, out EditValueProperty, null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault);
            // A change to either ContextInstance or ReportModel retries building the editor logic,
            // so they can be set in any order.
            registrator.Register(d => d.ContextInstance, out ContextInstanceProperty, null, d => d.UpdateEditorLogic());
            registrator.Register(d => d.ReportModel, out ReportModelProperty, null, d => d.UpdateEditorLogic()).OverrideDefaultStyleKey();
        }
        /// <summary>
        /// Both are null until SetExpressionEditorCoreControls runs. The logic reads them through
        /// lambdas at call time, never copies them.
        /// </summary>
        UIElementCollection expressionEditorCoreControls;
        TextEdit descriptionEdit;
        void SetExpressionEditorCoreControls(UIElement expressionEditor) {
            // If no list box with this name exists, no field list is added and the captured
            // collection is left unchanged.
            var box = LayoutTreeHelper.GetVisualChildren(expressionEditor).OfType<DXListBox>().FirstOrDefault(x => x.Name == "listOfInputParameters");
            if (box != null) {
                // The field list's only root is the node matching this editor's data source and
                // member. It starts collapsed; the logic's RefreshInputParameters shows it when
                // the fields entry is selected.
                var fieldListControl = new ExpressionEditorFieldListControl() {
                    Nodes = GroupSortUtils.FindDataMemberNode(ReportModel, GetDataSource(), GetDataMember(), false).Yield(),
                    ChildNodesSelector = CreateFieldListChildNodesSelector(),
                    NodesDoubleClickCommand = NodesDoubleClickCommand,
                    Visibility = Visibility.Collapsed
                };
                // The field list goes into row 1 of the list box's parent, which is cast to Grid
                // and throws if the parent is anything else.
                Grid.SetRow(fieldListControl, 1);
                var grid = (Grid)box.Parent;
                grid.Children.Add(fieldListControl);
                // The whole children collection is kept, and the logic finds the field list in it
                // by type.
                expressionEditorCoreControls = grid.Children;
            }
            // The description edit is looked up even when the list box was not found.
            descriptionEdit = LayoutTreeHelper.GetVisualChildren(expressionEditor).OfType<TextEdit>().FirstOrDefault(x => x.Name == "descriptionEdit");
        }
        protected abstract object GetDataSource();
        protected abstract string GetDataMember();
        protected abstract ReportDesignerExpressionEditorLogicBase CreateExpressionEditorLogic(IExpressionEditor editor, object contextInstance, IEnumerable<IParameter> parameters, Func<UIElementCollection> getExpressionEditorCoreControlsFunc, Func<TextEdit> getDescriptionEditFunc);
        protected virtual IChildNodesSelector CreateFieldListChildNodesSelector() {
            return new FieldListChildNodesSelector();
        }
        void UpdateEditorLogic() {
            // Runs only once: after EditorLogicFunc is set, later changes do not rebuild it. The
            // factory still reads ContextInstance, ReportModel and the data member each time it is
            // invoked.
            if ((EditorLogicFunc == null) && (ReportModel != null) && (ContextInstance != null)) {
                EditorLogicFunc = editor => {
                    // Parameters come from a parameter service over the report model current at
                    // invocation.
                    var expressionEditorLogic = CreateExpressionEditorLogic(editor, ContextInstance, ((IParameterService)new ReportDesignerParameterService(ReportModel)).Parameters, () => expressionEditorCoreControls, () => descriptionEdit);
                    // Each factory call replaces NodesDoubleClickCommand, so double-clicks insert
                    // into the most recently created logic.
                    NodesDoubleClickCommand = new DelegateCommand<string>(x => {
                        var dataMember = GetDataMember();
                        // The data-member prefix is stripped from the node path. For data member
                        // "Orders" and node "Orders.Customer.Name", Substring(6) gives
                        // ".Customer.Name", and Trim gives "Customer.Name", so "[Customer.Name]"
                        // is inserted.
                        string txt = string.IsNullOrEmpty(dataMember) ? x : x.Substring(dataMember.Length).Trim('.');
                        expressionEditorLogic.InsertTextInExpressionMemo(string.Format("[{0}]", txt));
                    }, y => y != GetDataMember());
                    return expressionEditorLogic;
                };
                SetExpressionEditorCoreControlsAction = expressionEditorCore => SetExpressionEditorCoreControls(expressionEditorCore);
            }
        }
        public string EditValue {
            get { return (string)GetValue(ReportDesignerExpressionEditorBase.EditValueProperty); }
            set { SetValue(ReportDesignerExpressionEditorBase.EditValueProperty, value); }
        }
        public Func<IExpressionEditor, ExpressionEditorLogic> EditorLogicFunc {
            get { return (Func<IExpressionEditor, ExpressionEditorLogic>)GetValue(ReportDesignerExpressionEditorBase.EditorLogicFuncProperty); }
            private set { SetValue(EditorLogicFuncPropertyKey, value); }
        }
        public object ContextInstance {
            get { return GetValue(ReportDesignerExpressionEditorBase.ContextInstanceProperty); }
            set { SetValue(ReportDesignerExpressionEditorBase.ContextInstanceProperty, value); }
        }
        public XtraReportDiagramItem ReportModel {
            get { return (XtraReportDiagramItem)GetValue(ReportDesignerExpressionEditorBase.ReportModelProperty); }
            set { SetValue(ReportDesignerExpressionEditorBase.ReportModelProperty, value); }
        }
        public ICommand<string> NodesDoubleClickCommand {
            get { return (ICommand<string>)GetValue(NodesDoubleClickCommandProperty); }
            private set { SetValue(NodesDoubleClickCommandPropertyKey, value); }
        }
        public Action<UIElement> SetExpressionEditorCoreControlsAction {
            get { return (Action<UIElement>)GetValue(SetExpressionEditorCoreControlsActionProperty); }
            private set { SetValue(SetExpressionEditorCoreControlsActionPropertyKey, value); }
        }
    }
}
