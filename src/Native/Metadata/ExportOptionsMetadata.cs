/*
 * Gives ExportOptions the shared type-level editor key also used by EmailOptions and
 * DesignerOptions, with no per-property overrides for its members.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraPrinting;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class ExportOptionsMetadata : IMetadataProvider<ExportOptions> {
        public void BuildMetadata(MetadataBuilder<ExportOptions> builder) {
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_UseTypeConverterToStringConversion_PropertyGridEditor"));
        }
    }
}
