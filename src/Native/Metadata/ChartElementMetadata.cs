/*
 * Tags the Tag property of ChartElement with HideInChartDesignerOptionsTab, the same property-grid
 * key the axis providers set on many axis members.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class ChartElementMetadata : IMetadataProvider<ChartElement>  {
        public void BuildMetadata(MetadataBuilder<ChartElement> builder) {
            builder.Property(x => x.Tag).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
        }
    }
}
