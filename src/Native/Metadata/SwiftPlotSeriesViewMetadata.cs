/*
 * Tags the LineStyle property of SwiftPlotSeriesView with the HideInChartDesignerOptionsTab
 * property-grid key through the MVVM fluent metadata builder.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class SwiftPlotSeriesViewMetadata : IMetadataProvider<DevExpress.XtraCharts.SwiftPlotSeriesView> {
        public void BuildMetadata(MetadataBuilder<DevExpress.XtraCharts.SwiftPlotSeriesView> builder) {
            // Only a grid key is set here, and no editor is assigned.
            builder.Property(x => x.LineStyle).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);

        }
    }
}
