/*
 * Keeps EnableAntialiasing of a StepLineSeriesView off the chart designer's options tab with the
 * same key LineSeriesView uses for that setting.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    using DevExpress.Mvvm.DataAnnotations;
    using DevExpress.XtraCharts;
    using DevExpress.Xpf.Core.Native;
    using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
    using DevExpress.Xpf.Reports.UserDesigner.Themes;
    using DevExpress.Xpf.PropertyGrid;
    using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;

    public class StepLineSeriesViewMetadata : IMetadataProvider<StepLineSeriesView> {
        public void BuildMetadata(MetadataBuilder<StepLineSeriesView> builder) {
            // Only EnableAntialiasing is tagged here, while the line series provider also tags
            // LineStyle.
            builder.Property(x => x.EnableAntialiasing).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
        }
    }
}
