/*
 * Editor logic for a calculated field's expression. It fills the memo with the field's current
 * expression and offers an input list without the variables entry. It also adds a function-name
 * check after the base validation.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    using System;
    using System.Collections.Generic;
    using System.Windows.Controls;
    using DevExpress.Data;
    using DevExpress.Data.Controls.ExpressionEditor;
    using DevExpress.Data.ExpressionEditor;
    using DevExpress.Data.Filtering;
    using DevExpress.XtraReports.Native;
    using DevExpress.XtraReports.UI;
    using DevExpress.Mvvm.Native;
    using DevExpress.Xpf.Editors;
    public class CalculatedFieldExpressionEditorLogic : ReportDesignerExpressionEditorLogicBase {
        readonly CalculatedField calculatedField;
        public CalculatedFieldExpressionEditorLogic(IExpressionEditor editor, object contextInstance, IEnumerable<IParameter> parameters, Func<UIElementCollection> getExpressionEditorCoreControlsFunc, Func<TextEdit> getDescriptionEditFunc)
            : base(editor, contextInstance, parameters, getExpressionEditorCoreControlsFunc, getDescriptionEditFunc) {
                // The context must be a CalculatedField, or construction throws
                // InvalidCastException.
                calculatedField = (CalculatedField)contextInstance;
        }
        protected override bool ValidateExpression() {
            if (!base.ValidateExpression())
                return false;
            // Once the base checks pass, empty text is accepted without parsing.
            if (string.IsNullOrEmpty(ExpressionMemoEdit.Text))
                return true;
            try {
                // An InvalidOperationException from the function-name check is shown in the editor
                // and rejects the text; any other exception from parsing or validating propagates.
                FunctionNameValidator.Validate(CriteriaOperator.Parse(ExpressionMemoEdit.Text));
            } catch (InvalidOperationException ex) {
                editor.ShowError(ex.Message);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Same entries as the base list, minus the variables entry.
        /// </summary>
        protected override object[] GetListOfInputTypesObjects() { return new object[] { editor.GetResourceString("Functions.Text"), editor.GetResourceString("Operators.Text"), editor.GetResourceString("Fields.Text"), editor.GetResourceString("Constants.Text"), editor.GetResourceString("Parameters.Text"), }; }
        protected override string GetExpressionMemoEditText() { return calculatedField.Expression; }
    }
}
