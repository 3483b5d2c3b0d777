/*
 * Configures Line3DSeriesView for the designer property grid. LineWidth is tagged with the
 * HideInChartDesignerOptionsTab key, and LineThickness gets the border-thickness editor through a
 * theme key.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class Line3DSeriesViewMetadata : IMetadataProvider<DevExpress.XtraCharts.Line3DSeriesView> {
        public void BuildMetadata(MetadataBuilder<DevExpress.XtraCharts.Line3DSeriesView> builder) {
            builder.Property(x => x.LineWidth).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            // LineThickness reuses the border-thickness editor key, which is also used for pie
            // Depth and Rotation.
            builder.Property(x => x.LineThickness).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ChartDesignerBorderThickness_PropertyGridEditor"));
        }
    }
}
