/*
 * Keeps the Transparency property of XYDiagram3DSeriesViewBase off the chart designer's options
 * tab by tagging it with the shared property grid key.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    using DevExpress.Mvvm.DataAnnotations;
    using DevExpress.XtraCharts;
    using DevExpress.Xpf.Core.Native;
    using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
    using DevExpress.Xpf.Reports.UserDesigner.Themes;
    using DevExpress.Xpf.PropertyGrid;
    using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;

    public class XYDiagram3DSeriesViewBaseMetadata : IMetadataProvider<XYDiagram3DSeriesViewBase> {
        public void BuildMetadata(MetadataBuilder<XYDiagram3DSeriesViewBase> builder) {
            // The same key is applied to Transparency in the bubble view provider.
            builder.Property(x => x.Transparency).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
        }
    }
}
