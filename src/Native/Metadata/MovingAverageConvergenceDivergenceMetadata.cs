/*
 * Hides both signal line settings of the convergence-divergence indicator, its style and its
 * color, from the chart designer's options tab. This matches how the indicator metadata hides the
 * main line style and color.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class MovingAverageConvergenceDivergenceMetadata : IMetadataProvider<MovingAverageConvergenceDivergence> {
        public void BuildMetadata(MetadataBuilder<MovingAverageConvergenceDivergence> builder) {
            builder.Property(x => x.SignalLineStyle)
                .PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);

            builder.Property(x => x.SignalLineColor)
                .PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
        }
    }
}
