/*
 * Tags the Indicators collection of XYDiagram2DSeriesViewBase with the key that keeps it off the
 * chart designer's options tab, at the level of the 2D view base type.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    using DevExpress.Mvvm.DataAnnotations;
    using DevExpress.XtraCharts;
    using DevExpress.Xpf.Core.Native;
    using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
    using DevExpress.Xpf.Reports.UserDesigner.Themes;
    using DevExpress.Xpf.PropertyGrid;
    using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;

    public class XYDiagram2DSeriesViewBaseMetadata : IMetadataProvider<XYDiagram2DSeriesViewBase> {
        public void BuildMetadata(MetadataBuilder<XYDiagram2DSeriesViewBase> builder) {
            // Indicators is the only member of this base type configured here.
            builder.Property(x => x.Indicators).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
        }
    }
}
