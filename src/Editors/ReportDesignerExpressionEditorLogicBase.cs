/*
 * Shared logic for the report designer's expression editors. Fields are not listed in the items
 * table. Choosing the fields entry instead shows the field list that
 * ReportDesignerExpressionEditorBase added, and clears the description. Parameters are listed from
 * the supplied set, and the user-defined function category is added. When the context object
 * supports display names, expressions are converted to real property values.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using DevExpress.Data;
    using DevExpress.Data.Controls.ExpressionEditor;
    using DevExpress.Data.ExpressionEditor;
    using DevExpress.Data.Filtering;
    using DevExpress.DataAccess.Wizard.Services;
    using DevExpress.Utils;
    using DevExpress.Xpf.Editors;
    using DevExpress.Xpf.Grid;
    using DevExpress.Xpf.Reports.UserDesigner.FieldList;
    using DevExpress.Xpf.Reports.UserDesigner.FieldList.Native;
    using DevExpress.Xpf.Reports.UserDesigner.GroupSort.Native;
    using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtension;
    using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
    using DevExpress.XtraReports.UI;
    using DevExpress.Mvvm.Native;
    public abstract class ReportDesignerExpressionEditorLogicBase : ExpressionEditorLogic {
        readonly IEnumerable<IParameter> parameters;
        readonly Func<UIElementCollection> getExpressionEditorCoreControlsFunc;
        readonly Func<TextEdit> getDescriptionEditFunc;
        public ReportDesignerExpressionEditorLogicBase(IExpressionEditor editor, object contextInstance, IEnumerable<IParameter> parameters, Func<UIElementCollection> getExpressionEditorCoreControlsFunc, Func<TextEdit> getDescriptionEditFunc)
            : base(editor, contextInstance) {
            this.parameters = parameters;
            this.getExpressionEditorCoreControlsFunc = getExpressionEditorCoreControlsFunc;
            this.getDescriptionEditFunc = getDescriptionEditFunc;
        }
        /// <summary>
        /// Intentionally empty: fields are browsed through the added field list control, not
        /// through this table.
        /// </summary>
        protected internal override void FillFieldsTable(Dictionary<string, string> itemsTable) { }
        protected internal override void FillParametersTable(Dictionary<string, string> itemsTable) {
            // Each element is cast to Parameter, so an IParameter of another type throws.
            // Dictionary.Add throws if two parameters give the same formatted name.
            foreach (XtraReports.Parameters.Parameter parameter in this.parameters) {
                itemsTable.Add(XtraReports.Native.Parameters.ParametersReplacer.GetParameterFormattedName(parameter.Name), string.Format(editor.GetResourceString("Parameters Description Prefix"), parameter.Type.Name));
            }
        }
        protected override void RefreshInputParameters() {
            base.RefreshInputParameters();
            object selectedItem = editor.ListOfInputTypes.SelectedItem;
            // The controls are fetched at refresh time. The result is null until the editor
            // control has captured its grid children, and then visibility is left alone.
            ExpressionEditorFieldListControl ctrlExpressionEditorFieldList = getExpressionEditorCoreControlsFunc.Invoke().With(x => x.OfType<ExpressionEditorFieldListControl>().FirstOrDefault());
            if (selectedItem != null && ctrlExpressionEditorFieldList != null) {
                // The selection is matched by its displayed text against the localized fields
                // caption.
                if (selectedItem.ToString() == editor.GetResourceString("Fields.Text")) {
                    ctrlExpressionEditorFieldList.Visibility = Visibility.Visible;
                    // Clears any description left from a previously selected item, since the field
                    // list shows none.
                    this.getDescriptionEditFunc.Invoke().Do(x => x.Text = string.Empty);
                } else {
                    ctrlExpressionEditorFieldList.Visibility = Visibility.Collapsed;
                }
            }
        }
        protected override IList<FunctionEditorCategory> GetFunctionsTypeNames() {
            IList<FunctionEditorCategory> functionsTypeNames = base.GetFunctionsTypeNames();
            // User-defined functions go second in the category list, which requires the base list
            // to hold at least one entry.
            functionsTypeNames.Insert(1, FunctionEditorCategory.UserDefined);
            return functionsTypeNames;
        }
        protected override object[] GetListOfInputTypesObjects() { return new object[] { editor.GetResourceString("Functions.Text"), editor.GetResourceString("Operators.Text"), editor.GetResourceString("Fields.Text"), editor.GetResourceString("Constants.Text"), editor.GetResourceString("Variables.Text"), editor.GetResourceString("Parameters.Text"), }; }
        public override string ConvertToFields(string expression) {
            // Context objects that implement IDisplayNamePropertyContainer convert the expression
            // themselves. Any other context, or a null one, uses the base conversion.
            return contextInstance.With(x => x as XtraReports.Native.IDisplayNamePropertyContainer).Return(x => x.GetRealPropertyValue(expression), () => base.ConvertToFields(expression));
        }
    }
}
