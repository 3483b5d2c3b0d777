/*
 * Hides the base level line style of Fibonacci indicators from the chart designer's options tab,
 * using the same key that the indicator metadata applies to line style and color.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class FibonacciIndicatorMetadata : IMetadataProvider<FibonacciIndicator> {
        public void BuildMetadata(MetadataBuilder<FibonacciIndicator> builder) {
            builder.Property(x => x.BaseLevelLineStyle)
                .PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
        }
    }
}
