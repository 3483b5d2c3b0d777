/*
 * Configures property-grid metadata for XRSummary. The summary object as a whole gets a summary
 * editor, and its FormatString gets a format-string editor together with a validation rule.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class XRSummaryMetadata : IMetadataProvider<XRSummary> {
        public void BuildMetadata(MetadataBuilder<XRSummary> builder) {
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Summary_PropertyGridEditor"));
            builder.Property(x => x.FormatString).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_FormatString_PropertyGridEditor"));
            // The rule accepts a value only if string.Format can apply it to a single empty-string
            // argument.
            builder.Property(x => x.FormatString).MatchesRule(x => {
                // A null or empty format string counts as valid, so clearing the property is
                // always accepted.
                if(string.IsNullOrEmpty(x))
                    return true;
                // The attempt takes one argument, so "{0:N2}" passes while "{1}" or an unclosed
                // "{0" throws and is rejected.
                try {
                    string.Format(x, string.Empty);
                    return true;
                }
                catch {
                    return false;
                }
            }, null);
        }
    }
}
