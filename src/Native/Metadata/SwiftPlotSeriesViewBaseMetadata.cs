/*
 * Supplies metadata for SwiftPlotSeriesViewBase, giving its Pane property a dedicated pane editor
 * in the designer property grid, resolved by theme resource key.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class SwiftPlotSeriesViewBaseMetadata : IMetadataProvider<DevExpress.XtraCharts.SwiftPlotSeriesViewBase> {
        public void BuildMetadata(MetadataBuilder<DevExpress.XtraCharts.SwiftPlotSeriesViewBase> builder) {
            // Pane is the only property here to get the pane-specific key rather than a shared
            // numeric editor key.
            builder.Property(x => x.Pane).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Pane_PropertyGridEditor"));
        }
    }
}
