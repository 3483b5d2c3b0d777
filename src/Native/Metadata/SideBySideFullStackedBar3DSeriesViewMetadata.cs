namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    using DevExpress.Mvvm.DataAnnotations;
    using DevExpress.XtraCharts;
    using DevExpress.Xpf.Core.Native;
    using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
    using DevExpress.Xpf.Reports.UserDesigner.Themes;
    using DevExpress.Xpf.PropertyGrid;
    using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;

    /// <summary>
    /// Tags the bar spacing settings of SideBySideFullStackedBar3DSeriesView (BarDistance,
    /// BarDistanceFixed and EqualBarWidth) so the chart designer's options tab leaves them out.
    /// </summary>
    public class SideBySideFullStackedBar3DSeriesViewMetadata : IMetadataProvider<SideBySideFullStackedBar3DSeriesView> {
        public void BuildMetadata(MetadataBuilder<SideBySideFullStackedBar3DSeriesView> builder) {
            // BarDistance and BarDistanceFixed are tagged together, so both spacing values are
            // treated alike.
            builder.Property(x => x.BarDistance).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.BarDistanceFixed).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            // EqualBarWidth gets the same key as the two spacing properties.
            builder.Property(x => x.EqualBarWidth).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
        }
    }
}
