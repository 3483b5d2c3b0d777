/*
 * Makes the table-of-contents level collection editable through a collection editor in the
 * property grid, and also gives it a themed editor template specific to that collection type.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class XRTableOfContentsLevelCollectionMetadata : IMetadataProvider<XRTableOfContentsLevelCollection> {
        public void BuildMetadata(MetadataBuilder<XRTableOfContentsLevelCollection> builder) {
            // Both calls configure the same builder, so the collection editor and the custom grid
            // template apply together.
            builder.UseCollectionEditor();
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_XRTableOfContentsLevelCollection_PropertyGridEditor"));
        }
    }
}
