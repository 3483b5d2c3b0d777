/*
 * Tags the antialiasing and font properties of TitleBase with the HideInChartDesignerOptionsTab
 * key, the same key that LegendMetadata puts on the Legend properties of the same names. Other
 * TitleBase members get nothing from this provider.
 */
using DevExpress.XtraCharts;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using System.Drawing;
using DevExpress.Utils;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class TitleBaseMetadata : IMetadataProvider<TitleBase> {
        public void BuildMetadata(MetadataBuilder<TitleBase> builder) {
            builder.Property(x => x.EnableAntialiasing).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.Font).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
        }
    }
}
