/*
 * Tags the explode-related properties of PieSeriesViewBase with the HideInChartDesignerOptionsTab
 * property-grid key. No editors are assigned here.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class PieSeriesViewBaseMetadata : IMetadataProvider<DevExpress.XtraCharts.PieSeriesViewBase> {
        public void BuildMetadata(MetadataBuilder<DevExpress.XtraCharts.PieSeriesViewBase> builder) {
            // Each lambda must name a real member of PieSeriesViewBase, so renaming a chart
            // property breaks this code at compile time rather than at runtime.
            builder.Property(x => x.ExplodeMode).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.ExplodedPoints).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.ExplodedDistancePercentage).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
        }
    }
}
