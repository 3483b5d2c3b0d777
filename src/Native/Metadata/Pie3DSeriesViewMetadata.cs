/*
 * Configures Pie3DSeriesView for the designer property grid. Depth receives the border-thickness
 * editor by theme key, and PieFillStyle and SizeAsPercentage are tagged with the
 * HideInChartDesignerOptionsTab key.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class Pie3DSeriesViewMetadata : IMetadataProvider<DevExpress.XtraCharts.Pie3DSeriesView> {
        public void BuildMetadata(MetadataBuilder<DevExpress.XtraCharts.Pie3DSeriesView> builder) {
            // Depth shares the border-thickness editor key with Line3D LineThickness and pie
            // Rotation.
            builder.Property(x => x.Depth).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ChartDesignerBorderThickness_PropertyGridEditor"));
            // PieFillStyle and SizeAsPercentage each need their own call with the same grid key.
            builder.Property(x => x.PieFillStyle).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.SizeAsPercentage).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
        }
    }
}
