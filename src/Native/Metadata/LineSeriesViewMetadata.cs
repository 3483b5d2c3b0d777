/*
 * Keeps LineStyle and EnableAntialiasing of a LineSeriesView off the chart designer's options tab
 * by tagging both with the same property grid key.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    using DevExpress.Mvvm.DataAnnotations;
    using DevExpress.XtraCharts;
    using DevExpress.Xpf.Core.Native;
    using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
    using DevExpress.Xpf.Reports.UserDesigner.Themes;
    using DevExpress.Xpf.PropertyGrid;
    using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;

    public class LineSeriesViewMetadata : IMetadataProvider<LineSeriesView> {
        
        /// <summary>
        /// Each Property call configures one member separately, so the two calls can come in either
        /// order.
        /// </summary>
        public void BuildMetadata(MetadataBuilder<LineSeriesView> builder) {
            builder.Property(x => x.LineStyle).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.EnableAntialiasing).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
        }
    }
}
