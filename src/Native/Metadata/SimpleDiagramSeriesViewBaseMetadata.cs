/*
 * Tags the Titles property of SimpleDiagramSeriesViewBase with the HideInChartDesignerOptionsTab
 * property-grid key through the MVVM fluent metadata builder. No editor is assigned.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class SimpleDiagramSeriesViewBaseMetadata : IMetadataProvider<DevExpress.XtraCharts.SimpleDiagramSeriesViewBase> {

        public void BuildMetadata(MetadataBuilder<DevExpress.XtraCharts.SimpleDiagramSeriesViewBase> builder) {
            // Titles is the only property configured for this type, and the lambda keeps its name
            // compile-checked.
            builder.Property(x => x.Titles).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
        }
    }
}
