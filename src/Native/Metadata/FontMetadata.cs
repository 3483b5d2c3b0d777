/*
 * Assigns System.Drawing.Font a themed editor and, alone among these metadata classes, also calls
 * StoreAsCloneable on the builder after setting the editor.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Xpf.Reports.UserDesigner.Themes;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class FontMetadata : IMetadataProvider<System.Drawing.Font> {
        public void BuildMetadata(MetadataBuilder<System.Drawing.Font> builder) {
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Font_PropertyGridEditor"));
            builder.StoreAsCloneable();
        }
    }
}
