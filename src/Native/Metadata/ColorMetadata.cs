/*
 * Maps the WPF media Color type, not a drawing color type, to the themed color editor in the
 * report designer's property grid.
 */
using System.Windows.Media;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class ColorMetadata : IMetadataProvider<Color> {
        public void BuildMetadata(MetadataBuilder<Color> builder) {
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Color_PropertyGridEditor"));
        }
    }
}
