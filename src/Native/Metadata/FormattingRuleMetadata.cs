/*
 * Shows FormattingRule through the shared type-level editor key and gives its Condition property a
 * separate themed editor; formatting rule collections and sheets are configured in their own
 * metadata classes.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class FormattingRuleMetadata : IMetadataProvider<FormattingRule> {
        public void BuildMetadata(MetadataBuilder<FormattingRule> builder) {
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_UseTypeConverterToStringConversion_PropertyGridEditor"));
            builder.Property(x => x.Condition).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_FormattingRuleCondition_PropertyGridEditor"));
        }
    }
}
