/*
 * Associates System.Text.Encoding values with the themed encoding editor, so encoding properties
 * appear in the property grid through that editor.
 */
using System.Text;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class EncodingMetadata : IMetadataProvider<Encoding> {
        public void BuildMetadata(MetadataBuilder<Encoding> builder) {
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Encoding_PropertyGridEditor"));
        }
    }
}
