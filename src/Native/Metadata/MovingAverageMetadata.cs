/*
 * Hides the envelope line style of moving averages from the chart designer's options tab; no
 * editor key is set, so only its visibility in that tab is configured here.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class MovingAverageMetadata : IMetadataProvider<MovingAverage> {
        public void BuildMetadata(MetadataBuilder<MovingAverage> builder) {
            builder.Property(x => x.EnvelopeLineStyle)
                .PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
        }
    }
}
