/*
 * Registers designer metadata for secondary Y axis collections: the whole collection type gets a
 * collection editor and a themed property grid editor.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class SecondaryAxisYCollectionMetadata : IMetadataProvider<SecondaryAxisYCollection> {
        public void BuildMetadata(MetadataBuilder<SecondaryAxisYCollection> builder) {
            builder.UseCollectionEditor();
            // The editor template is resolved from theme resources by this string key.
            builder.PropertyGridEditor(new Themes.PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_SecondaryAxisYCollection_PropertyGridEditor"));
        }
    }
}
