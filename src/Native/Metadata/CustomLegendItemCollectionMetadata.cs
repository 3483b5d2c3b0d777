/*
 * Gives CustomLegendItemCollection a theme-keyed property-grid editor for the whole type, then
 * chains UseCollectionEditor onto the value that registration returns, so both settings apply to
 * that collection type.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class CustomLegendItemCollectionMetadata : IMetadataProvider<CustomLegendItemCollection>  {
        public void BuildMetadata(MetadataBuilder<CustomLegendItemCollection> builder) {
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_CustomLegendItemCollection_PropertyGridEditor")).UseCollectionEditor();
        }
    }
}
