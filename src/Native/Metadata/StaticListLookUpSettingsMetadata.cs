/*
 * Registers designer metadata for static list look-up settings, configuring only the LookUpValues
 * property rather than the settings type itself.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.XtraReports.Parameters;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class StaticListLookUpSettingsMetadata : IMetadataProvider<StaticListLookUpSettings> {
        public void BuildMetadata(MetadataBuilder<StaticListLookUpSettings> builder) {
            // Both calls chain on the property builder, so both editors apply to LookUpValues
            // alone.
            builder.Property(x => x.LookUpValues).UseCollectionEditor().PropertyGridEditor(new Themes.PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_LookUpValues_PropertyGridEditor"));
        }
    }
}
