/*
 * Gives only the filter string of parameter look-up settings a themed property grid editor, found
 * by resource key, and leaves every other property unconfigured here.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.XtraReports.Parameters;
using DevExpress.Xpf.Reports.UserDesigner.Themes;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class LookUpSettingsMetadata : IMetadataProvider<LookUpSettings> {
        public void BuildMetadata(MetadataBuilder<LookUpSettings> builder) {
            builder.Property(x => x.FilterString)
                .PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ParameterFilterString_PropertyGridEditor"));
        }
    }
}
