/*
 * Assigns BindingSettings its own property grid editor, and gives the FormatString property a
 * separate editor plus a validation rule that rejects format strings unable to format a single
 * argument.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class BindingSettingsMetadata : IMetadataProvider<BindingSettings> {
        public void BuildMetadata(MetadataBuilder<BindingSettings> builder) {
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_BindingSettings_PropertyGridEditor"));
            builder.Property(x => x.FormatString)
                .PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_FormatString_PropertyGridEditor"))
                .MatchesRule(x => {
                    // A null or empty string means no format and is accepted.
                    if(string.IsNullOrEmpty(x))
                        return true;
                    // Trial-formats with exactly one argument: "{0:n2}" succeeds, while "{1}" or
                    // an unbalanced "{" throws, and any exception marks the value invalid.
                    try {
                        string.Format(x, string.Empty);
                        return true;
                    } catch {
                        return false;
                    }
                });
        }
    }
}
