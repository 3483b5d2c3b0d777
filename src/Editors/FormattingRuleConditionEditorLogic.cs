/*
 * Editor logic for a formatting rule's condition. The memo starts with the rule's current
 * Condition. Validation adds a check that the text evaluates to a Boolean against the rule's data
 * source, data member, and the owning report's calculated fields and parameters.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    using System;
    using System.Collections.Generic;
    using System.Windows.Controls;
    using DevExpress.Data;
    using DevExpress.Data.ExpressionEditor;
    using DevExpress.XtraReports.Native;
    using DevExpress.XtraReports.UI;
    using DevExpress.Mvvm.Native;
    using DevExpress.Xpf.Editors;
    public class FormattingRuleConditionEditorLogic : ReportDesignerExpressionEditorLogicBase {
        readonly FormattingRule formattingRule;
        public FormattingRuleConditionEditorLogic(IExpressionEditor editor, object contextInstance, IEnumerable<IParameter> parameters, Func<UIElementCollection> getExpressionEditorCoreControlsFunc, Func<TextEdit> getDescriptionEditFunc)
            : base(editor, contextInstance, parameters, getExpressionEditorCoreControlsFunc, getDescriptionEditFunc) {
            // The context must be a FormattingRule, or construction throws InvalidCastException.
            formattingRule = (FormattingRule)contextInstance;
        }
        FormattingRule FormattingRule { get { return formattingRule; } }
        protected override bool ValidateExpression() {
            if (!base.ValidateExpression())
                return false;
            // A rule with no Owner leaves report, calculated fields and parameters all null, and
            // the validator receives those nulls.
            var report = FormattingRule.Owner != null ? FormattingRule.Owner.Report : null;
            var calculatedFields = report != null ? report.CalculatedFields : null;
            var parameters = report != null ? report.Parameters : null;
            var validator = new ConditionBooleanTypeValidator(FormattingRule.GetEffectiveDataSource(), FormattingRule.GetEffectiveDataMember(),
                calculatedFields, parameters);
            // The error text here is a fixed literal, not a resource string like the input-type
            // captions.
            if (!validator.ValidateCondition(ExpressionMemoEdit.Text)) {
                editor.ShowError("The condition must be Boolean!");
                return false;
            }
            return true;
        }
        protected override string GetExpressionMemoEditText() { return FormattingRule.Condition; }
    }
}
