/*
 * Registers the shared type-converter-conversion property-grid editor, by theme key, for the whole
 * SQL ConnectionOptions type, the same key that AxisX, AxisY and EditOptions use.
 */
using DevExpress.DataAccess.Sql;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class ConnectionOptionsMetadata : IMetadataProvider<ConnectionOptions>  {
        public void BuildMetadata(MetadataBuilder<ConnectionOptions> builder) {
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_UseTypeConverterToStringConversion_PropertyGridEditor"));
        }
    }
}
