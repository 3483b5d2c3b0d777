/*
 * Marks LegendCollection for editing through a collection editor and gives it the property grid
 * editor template registered under the LegendCollection theme key.
 */
using DevExpress.XtraCharts;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Diagram.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class LegendsCollectionMetadata : IMetadataProvider<LegendCollection> {
        public void BuildMetadata(MetadataBuilder<LegendCollection> builder) {
            // Both calls act on the builder itself rather than on a Property selection, so they
            // configure the collection type as a whole.
            builder.UseCollectionEditor();
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_LegendCollection_PropertyGridEditor"));
        }
    }
}
