/*
 * Configures PaletteCollection at type level with the property grid editor under the
 * PaletteCollection theme key and a collection editor. Both calls are chained on the builder's
 * return value in one statement.
 */
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.XtraCharts;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class PaletteCollectionMetadata : IMetadataProvider<PaletteCollection> {
        public void BuildMetadata(MetadataBuilder<PaletteCollection> builder) {
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_PaletteCollection_PropertyGridEditor")).UseCollectionEditor();
        }
    }
}
