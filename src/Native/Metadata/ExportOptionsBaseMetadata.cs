/*
 * Sets the editor key on the export options base type itself rather than on one property, so the
 * setting covers a value of this type as a whole in the property grid.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraPrinting;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class ExportOptionsBaseMetadata : IMetadataProvider<ExportOptionsBase> {
        public void BuildMetadata(MetadataBuilder<ExportOptionsBase> builder) {
            builder
                .PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_UseTypeConverterToStringConversion_PropertyGridEditor"));
        }
    }
}
