/*
 * Registers property grid metadata for ChartElementNamed, attaching the
 * HideInChartDesignerOptionsTab key to its Name property so the grid can treat that property
 * differently in the chart designer options tab.
 */
using DevExpress.XtraCharts;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class ChartElementNamedMetadata : IMetadataProvider<ChartElementNamed> {
        public void BuildMetadata(MetadataBuilder<ChartElementNamed> builder) {
            builder.Property(x => x.Name).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
        }
    }
}
