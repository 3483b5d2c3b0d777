/*
 * Keeps the marker settings of a RangeBarSeriesView off the chart designer's options tab. The
 * visibility flags and the marker objects for the max and min values are each tagged with the same
 * property grid key.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    using DevExpress.Mvvm.DataAnnotations;
    using DevExpress.XtraCharts;
    using DevExpress.Xpf.Core.Native;
    using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
    using DevExpress.Xpf.Reports.UserDesigner.Themes;
    using DevExpress.Xpf.PropertyGrid;
    using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;

    public class RangeBarSeriesViewMetadata : IMetadataProvider<RangeBarSeriesView> {
        public void BuildMetadata(MetadataBuilder<RangeBarSeriesView> builder) {
            // Each flag is tagged on its own, so the max and min sides are handled the same way.
            builder.Property(x => x.MaxValueMarkerVisibility).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.MinValueMarkerVisibility).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            // The marker objects are tagged as well as their visibility flags, so neither the
            // toggles nor the marker settings show on that tab.
            builder.Property(x => x.MaxValueMarker).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.MinValueMarker).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
        }
    }
}
