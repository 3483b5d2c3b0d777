/*
 * Binds the BorderSide enum to a themed property grid editor key, using an enum metadata builder
 * rather than the type builder the other classes here use.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraPrinting;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class BorderSideMetadata : IEnumMetadataProvider<BorderSide> {
        public void BuildMetadata(EnumMetadataBuilder<BorderSide> builder) {
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_BorderSide_PropertyGridEditor"));
        }
    }
}
