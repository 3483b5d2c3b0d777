/*
 * Tunes how the property grid presents a Bar3DSeriesView in the chart designer. BarWidth gets a
 * themed editor and BarDepthAuto is tagged to stay off the options tab.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    using DevExpress.Mvvm.DataAnnotations;
    using DevExpress.XtraCharts;
    using DevExpress.Xpf.Core.Native;
    using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
    using DevExpress.Xpf.Reports.UserDesigner.Themes;
    using DevExpress.Xpf.PropertyGrid;
    using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;

    /// <summary>
    /// A metadata provider for Bar3DSeriesView, applied through the DevExpress fluent metadata
    /// builder.
    /// </summary>
    public class Bar3DSeriesViewMetadata : IMetadataProvider<Bar3DSeriesView> {
        public void BuildMetadata(MetadataBuilder<Bar3DSeriesView> builder) {
            // BarWidth uses the editor template named by this theme key instead of the grid's
            // default editor.
            builder.Property(x => x.BarWidth).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ChartDesignerBarWidth_PropertyGridEditor"));
            builder.Property(x => x.BarDepthAuto).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
        }
    }
}
