/*
 * Serves as the base for report designer expression editors. It binds the editor's Context to a
 * report component (ContextInstance) and the report diagram item (ReportModel). Subclasses supply
 * the data source, the data member and a child node selector. Whenever Context, ContextInstance or
 * ReportModel changes, OnContextDataChanged installs a validator, the report functions, parameter
 * and field columns, and the field tree, but only once all three are non-null. Clicking a tree
 * node shows its documentation, and double-clicking a node inserts its escaped, bracketed field
 * name at the caret through the same handler that documentation selections use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using DevExpress.DataAccess.Native.ExpressionEditor;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Mvvm.Native;
using DevExpress.Xpf.DataAccess.Native.Editors;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.UI;
using DevExpress.Data.Controls.ExpressionEditor;
using Data = DevExpress.Data;
using OperatorBase = DevExpress.Data.Controls.ExpressionEditor.OperatorBase;
using System.Linq.Expressions;
using System.Windows;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.Xpf.Reports.UserDesigner.FieldList;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.Xpf.Reports.UserDesigner.FieldList.Native;
using DevExpress.Xpf.Reports.UserDesigner.GroupSort.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Mvvm;
using DevExpress.Xpf.Grid;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
    public abstract class ReportDesignerExpressionEditorControlBase : ExpressionEditorControl {
        public static readonly DependencyProperty NodesDoubleClickCommandProperty;
        static readonly DependencyPropertyKey NodesDoubleClickCommandPropertyKey;
        public static readonly DependencyProperty NodesClickCommandProperty;
        static readonly DependencyPropertyKey NodesClickCommandPropertyKey;
        public static readonly DependencyProperty NodesProperty;
        static readonly DependencyPropertyKey NodesPropertyKey;
        public static readonly DependencyProperty SelectedItemProperty;
        public static readonly DependencyProperty ContextInstanceProperty;
        public static readonly DependencyProperty ReportModelProperty;
        public static readonly DependencyProperty ChildNodesSelectorProperty;
        /// <summary>
        /// The read-only properties can only be set inside this class through their keys. Context,
        /// ContextInstance and ReportModel share one change callback, so they may be assigned in
        /// any order.
        /// </summary>
        static ReportDesignerExpressionEditorControlBase() {
            DependencyPropertyRegistrator<ReportDesignerExpressionEditorControlBase>.New()
                .RegisterReadOnly(d => d.NodesDoubleClickCommand, out NodesDoubleClickCommandPropertyKey, out NodesDoubleClickCommandProperty, null)
                .RegisterReadOnly(d => d.NodesClickCommand, out NodesClickCommandPropertyKey, out NodesClickCommandProperty, null)
                .RegisterReadOnly(d => d.Nodes, out NodesPropertyKey, out NodesProperty, null)
                .Register(d => d.SelectedItem, out SelectedItemProperty, null)
                .Register(d => d.ContextInstance, out ContextInstanceProperty, null, d => d.OnContextDataChanged())
                .Register(d => d.ReportModel, out ReportModelProperty, null, d => d.OnContextDataChanged())
                .Register(d => d.ChildNodesSelector, out ChildNodesSelectorProperty, null)
                .OverrideMetadata(ContextProperty, (object)null, d => d.OnContextDataChanged())
                .OverrideDefaultStyleKey();
        }
        /// <summary>
        /// The data source and data member feed both the validator's DesignBinding and the lookup
        /// of the field list node shown as the tree.
        /// </summary>
        protected internal abstract object GetDataSource();
        protected internal abstract string GetDataMember();
        protected abstract IChildNodesSelector GetChildNodeSelector();
        /// <summary>
        /// Data source nodes are never offered as columns by default. An override can narrow the
        /// list further after calling this.
        /// </summary>
        protected virtual IEnumerable<FieldListNodeBase> FilterAutoCompleteItems(IEnumerable<FieldListNodeBase> autoCompleteItems) {
            return autoCompleteItems.Where(x => !x.IsDataSourceNode);
        }
        protected ReportDesignerExpressionEditorControlBase() {
            // Both commands are created once here. Double-click insertion is gated by
            // CanInsertFieldToExpression.
            NodesClickCommand = DelegateCommandFactory.Create<FieldListNodeBase>(SetSelectedOperator);
            NodesDoubleClickCommand = DelegateCommandFactory.Create<string>(InsertFieldToExpression, CanInsertFieldToExpression);
        }
        /// <summary>
        /// The current text counts as valid when ContextInstance, cast to
        /// IDisplayNamePropertyContainer, can convert it to its real property value. Any exception,
        /// including a failed cast, reports the expression as invalid.
        /// </summary>
        protected override bool ExpressionIsValid() {
            try {
                ((XtraReports.Native.IDisplayNamePropertyContainer)ContextInstance).GetRealPropertyValue(AutoCompleteListViewModel.GetText());
                return true;
            } catch {
                return false;
            }
        }
        public ICommand<string> NodesDoubleClickCommand {
            get { return (ICommand<string>)GetValue(NodesDoubleClickCommandProperty); }
            private set { SetValue(NodesDoubleClickCommandPropertyKey, value); }
        }
        public ICommand<FieldListNodeBase> NodesClickCommand {
            get { return (ICommand<FieldListNodeBase>)GetValue(NodesClickCommandProperty); }
            private set { SetValue(NodesClickCommandPropertyKey, value); }
        }
        public IEnumerable<FieldListNodeBase> Nodes {
            get { return (IEnumerable<FieldListNodeBase>)GetValue(NodesProperty); }
            private set { SetValue(NodesPropertyKey, value); }
        }
        public FieldListNodeBase SelectedItem {
            get { return (FieldListNodeBase)GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }
        public DataContainerComponent ContextInstance {
            get { return (DataContainerComponent)GetValue(ContextInstanceProperty); }
            set { SetValue(ContextInstanceProperty, value); }
        }
        public XtraReportDiagramItem ReportModel {
            get { return (XtraReportDiagramItem)GetValue(ReportModelProperty); }
            set { SetValue(ReportModelProperty, value); }
        }
        public IChildNodesSelector ChildNodesSelector {
            get { return (IChildNodesSelector)GetValue(ChildNodesSelectorProperty); }
            set { SetValue(ChildNodesSelectorProperty, value); }
        }
        /// <summary>
        /// Nothing happens until a documentation control exists. List nodes clear the shown info.
        /// Other nodes match operator info by display name and otherwise fall back to a new
        /// ColumnInfo in the Fields category with the node's type.
        /// </summary>
        void SetSelectedOperator(FieldListNodeBase field) {
            if(documentationControl == null)
                return;
            if (field.IsListNode()) {
                documentationControl.SelectedOperatorInfo = null;
                return;
            }
            ItemInfoBase itemInfo = documentationControl.OperatorsInfo.FirstOrDefault(x => x.Name == field.DisplayName);
            documentationControl.SelectedOperatorInfo = itemInfo ?? new ColumnInfo {Category = ReportDesignerLocalizer.GetString(ReportDesignerStringId.ExpressionEditor_Fields_Caption), Type = field.GetNodeType()};
        }
        /// <summary>
        /// Strips the editor's own data member and the following separator. For example, with
        /// GetDataMember() "Orders", the input "Orders.Total" becomes "Total". The input is
        /// returned unchanged when either string is empty or the prefix does not match.
        /// </summary>
        string GetSelectedDataMember(string dataMember) {
            if(string.IsNullOrEmpty(GetDataMember()) || string.IsNullOrEmpty(dataMember) || !dataMember.StartsWith(GetDataMember()))
                return dataMember;
            return dataMember.Substring(GetDataMember().Length + 1);
        }
        /// <summary>
        /// Converts the member, now relative to the editor's data member, to a display name.
        /// FieldNameHelper then adjusts it against the current text and caret position, and the
        /// result is escaped and wrapped in brackets before going to the documentation selection
        /// handler, which performs the insertion.
        /// </summary>
        void InsertFieldToExpression(string dataMember) {
            string fieldName = ((XtraReports.Native.IDisplayNamePropertyContainer)ContextInstance).GetDisplayName(GetSelectedDataMember(dataMember));
            XtraReports.Native.ExpressionEditor.FieldNameHelper fieldHelper = new DevExpress.XtraReports.Native.ExpressionEditor.FieldNameHelper(AutoCompleteListViewModel.GetText());
            fieldName = fieldHelper.GetFieldName(fieldName, AutoCompleteListViewModel.GetCaretPosition());
            fieldName = DevExpress.Data.MailMergeFieldInfo.WrapColumnInfoInBrackets(XtraReports.Native.CriteriaFieldNameConverter.EscapeFieldName(fieldName), string.Empty);
            OnDocumentationControlElementSelected(this, new IntelliElementSelectedEventArgs(fieldName));
        }
        /// <summary>
        /// Disables double-click only for the node whose member equals the editor's own data
        /// member.
        /// </summary>
        bool CanInsertFieldToExpression(string dataMember) {
            return dataMember != GetDataMember();
        }
        /// <summary>
        /// The provider holds a factory rather than a validator. Each validator it builds reads the
        /// current data source, data member, and the report's calculated fields and parameters at
        /// the time it is created.
        /// </summary>
        XtraReports.Native.ExpressionEditor.ReportsCriteriaOperatorValidatorProvider GetReportsCriteriaOperatorValidator(bool validateBooleanType) {
            return new XtraReports.Native.ExpressionEditor.ReportsCriteriaOperatorValidatorProvider(() =>
                new XtraReports.Native.ExpressionEditor.ReportsCriteriaOperatorValidator(Context,
                        new XtraReports.Native.ExpressionEditor.ExpressionValidatorSettings(validateBooleanType),
                        new DevExpress.Data.Browsing.Design.DesignBinding(GetDataSource(), GetDataMember()),
                        ReportModel.XRObject.CalculatedFields,
                        ReportModel.XRObject.Parameters));
        }
        void OnContextDataChanged() {
            // Any of the three inputs may arrive first; the rebuild waits until all are set.
            if(Context == null || ReportModel == null || ContextInstance == null)
                return;
            ChildNodesSelector = GetChildNodeSelector();
            // Boolean result validation is requested only when the edited component is a
            // FormattingRule.
            Context.CriteriaOperatorValidatorProvider = GetReportsCriteriaOperatorValidator(ContextInstance is XtraReports.UI.FormattingRule);
            // Functions and columns are appended to the existing Context collections on each run.
            Context.Functions.AddRange(XtraReports.Data.XRCriteriaOperatorCustomFunctions.GetFunctions());
            foreach (XtraReports.Parameters.Parameter parameter in ReportModel.XRObject.Parameters) {
                // Each report parameter becomes a column named with a "Parameters." prefix, e.g.
                // "Parameters.Year" for a parameter named Year.
                ColumnInfo column = new ColumnInfo { Category = "Parameters", Name = "Parameters." + parameter.Name, Type = parameter.Type };
                Context.Columns.Add(column);
            }
            // Yield wraps the located data member node in a one-item sequence that becomes the
            // tree's Nodes.
            Nodes = GroupSortUtils.FindDataMemberNode(ReportModel, GetDataSource(), GetDataMember(), false).Yield();
            if(Nodes == null) return;
            // With guards against a missing node. The node's children, after
            // FilterAutoCompleteItems, become columns in the Fields category, carrying their
            // display names and node types.
            IEnumerable<FieldListNodeBase> children = Nodes.SingleOrDefault().With(x => x.Children);
            if(children == null) return;
            foreach (FieldListNodeBase node in FilterAutoCompleteItems(children)) {
                Context.Columns.Add(new ColumnInfo {
                    Name = node.DisplayName,
                    Type = node.GetNodeType(),
                    Category =ReportDesignerLocalizer.GetString(ReportDesignerStringId.ExpressionEditor_Fields_Caption)
                });
            }
        }
    }
}
