/*
 * Registers metadata for BandScripts so the report designer's property grid shows it with the
 * themed editor resolved from the given resource key.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class BandScriptsMetadata : IMetadataProvider<BandScripts> {
        public void BuildMetadata(MetadataBuilder<BandScripts> builder) {
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_UseTypeConverterToStringConversion_PropertyGridEditor"));
        }
    }
}
