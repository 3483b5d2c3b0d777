/*
 * Chooses the documentation template for an expression-editor node. A CategoryNode whose caption
 * equals the localized Fields caption gets the field documentation template. Any other item,
 * including other categories and non-category nodes, gets the function template. Because matching
 * compares caption text, it depends on the current localization.
 */
using DevExpress.DataAccess.Native.ExpressionEditor;
using DevExpress.Xpf.DataAccess.Native;
using DevExpress.Xpf.DataAccess.Native.Editors;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using System.Windows;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {

    public class ReportDesignerFieldsPresenterTemplateSelector : FieldsPresenterTemplateSelector {
        public override DataTemplate SelectTemplate(object item, DependencyObject container) {
            bool fieldsCategory =
                item is CategoryNode &&
                ((CategoryNode)item).Category == ReportDesignerLocalizer.GetString(ReportDesignerStringId.ExpressionEditor_Fields_Caption);
            return GetTemplateByKey(container, fieldsCategory
                ? DocumentationControlTemplateKeys.FieldDocumentationTemplate
                : DocumentationControlTemplateKeys.FunctionDocumentationTemplate);
        }
    }
}
