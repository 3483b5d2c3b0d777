/*
 * Gives the Size property of SimpleMarker the themed chart-series size editor in the chart
 * designer's property grid instead of the default one.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    using DevExpress.Mvvm.DataAnnotations;
    using DevExpress.XtraCharts;
    using DevExpress.Xpf.Core.Native;
    using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
    using DevExpress.Xpf.Reports.UserDesigner.Themes;
    using DevExpress.Xpf.PropertyGrid;
    using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;

    public class SimpleMarkerMetadata : IMetadataProvider<SimpleMarker> {
        public void BuildMetadata(MetadataBuilder<SimpleMarker> builder) {
            // This theme key differs from the bar width and border thickness keys, so markers get
            // their own size editor template.
            builder.Property(x => x.Size).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ChartSeriesSize_PropertyGridEditor"));
        }
    }
}
