/*
 * Control behind the condition editor. It takes its fields from the context's effective data
 * source and data member, blocks saving a blank condition, and shows fields using the field list's
 * child-node rules.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.DataAccess.ConnectionParameters;
using DevExpress.DataAccess.Native.Design;
using DevExpress.Mvvm.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Native;
using DevExpress.Xpf.Reports.UserDesigner.FieldList;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.XtraReports.UI;
using DataSourceFactoryService = DevExpress.Xpf.DataAccess.DataSourceFactoryService;
using DevExpress.XtraReports.Native.Localization;
using DevExpress.DataAccess.Native.ConnectionParameters;
using ReportExtensionsNative = DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
    public class FormattingRuleConditionEditorControl : ReportDesignerExpressionEditorControlBase {
        protected internal override object GetDataSource() {
            return ContextInstance.GetEffectiveDataSource();
        }

        protected internal override string GetDataMember() {
            // With returns null instead of throwing when there is no context instance.
            return ContextInstance.With(x => x.GetEffectiveDataMember());
        }

        protected override bool CanSaveExpression() {
            // A condition made only of whitespace counts as empty, so saving stays blocked until
            // some text is typed.
            return base.CanSaveExpression() && !string.IsNullOrWhiteSpace(AutoCompleteListViewModel.GetText());
        }

        protected override IChildNodesSelector GetChildNodeSelector() {
            return new FieldListChildNodesSelector();
        }
    }
}
