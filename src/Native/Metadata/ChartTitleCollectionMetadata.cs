/*
 * Enables the collection editor for the charting library's ChartTitleCollection and attaches the
 * themed editor key named for that collection, in the same pattern as the other collection
 * metadata classes.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class ChartTitleCollectionMetadata : IMetadataProvider<ChartTitleCollection> {
        public void BuildMetadata(MetadataBuilder<ChartTitleCollection> builder) {
            builder.UseCollectionEditor();
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ChartTitleCollection_PropertyGridEditor"));
        }
    }
}
