/*
 * Shows CalculatedFieldScripts with the type-level editor key shared with band scripts and several
 * option types, while its OnGetValue property gets the scripts editor key also used by the group
 * band script properties.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class CalculatedFieldScriptsMetadata : IMetadataProvider<CalculatedFieldScripts> {
        public void BuildMetadata(MetadataBuilder<CalculatedFieldScripts> builder) {
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_UseTypeConverterToStringConversion_PropertyGridEditor"));
            builder.Property(x => x.OnGetValue).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
        }
    }
}
