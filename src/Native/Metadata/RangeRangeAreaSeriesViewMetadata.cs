/*
 * Tags Border1 and Border2 with the key that keeps them off the chart designer's options tab. The
 * provider's generic argument is RadarRangeAreaSeriesView, so its metadata applies to that type.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    using DevExpress.Mvvm.DataAnnotations;
    using DevExpress.XtraCharts;
    using DevExpress.Xpf.Core.Native;
    using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
    using DevExpress.Xpf.Reports.UserDesigner.Themes;
    using DevExpress.Xpf.PropertyGrid;
    using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;

    /// <summary>
    /// The generic argument of IMetadataProvider, not the class name, decides which view type this
    /// metadata targets.
    /// </summary>
    public class RangeRangeAreaSeriesViewMetadata : IMetadataProvider<RadarRangeAreaSeriesView> {
        public void BuildMetadata(MetadataBuilder<RadarRangeAreaSeriesView> builder) {
            builder.Property(x => x.Border1).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.Border2).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
        }
    }
}
