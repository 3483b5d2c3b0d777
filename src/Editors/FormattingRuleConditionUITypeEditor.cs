/*
 * Connects the expression editor for a formatting rule's condition to that rule. The data source
 * and data member it offers come from the rule's effective values. Editing behaviour comes from a
 * logic object specific to conditions. Both data overrides cast ContextInstance to FormattingRule,
 * so the editor must be opened only on a rule.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using DevExpress.Data;
using DevExpress.Data.ExpressionEditor;
using DevExpress.Internal;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Native;
using DevExpress.Xpf.Reports.UserDesigner.Editors.Native;
using DevExpress.Xpf.Reports.UserDesigner.FieldList;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using ReportExtensionsNative = DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.Xpf.DataAccess.Native.Editors;
using DataSourceFactoryService = DevExpress.Xpf.DataAccess.DataSourceFactoryService;
using DevExpress.XtraReports.Native.Localization;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class FormattingRuleConditionUITypeEditor : ReportDesignerExpressionEditorBase {
        protected override object GetDataSource() {
            // The cast throws InvalidCastException if the context is anything other than a
            // FormattingRule.
            return ((FormattingRule)(ContextInstance)).GetEffectiveDataSource();
        }
        protected override string GetDataMember() {
            return ((FormattingRule)(ContextInstance)).GetEffectiveDataMember();
        }
        protected override ReportDesignerExpressionEditorLogicBase CreateExpressionEditorLogic(IExpressionEditor editor, object contextInstance, IEnumerable<IParameter> parameters, Func<UIElementCollection> getExpressionEditorCoreControlsFunc, Func<TextEdit> getDescriptionEditFunc) {
            // Passes the caller's parameters and control accessors through to the condition logic
            // unchanged.
            return new FormattingRuleConditionEditorLogic(editor, ContextInstance, parameters, getExpressionEditorCoreControlsFunc, getDescriptionEditFunc);
        }
    }
}
