/*
 * Configures PieSeriesView for the designer property grid in two groups. Border, FillStyle and
 * RuntimeExploding receive the HideInChartDesignerOptionsTab key. MinAllowedSizePercentage,
 * HeightToWidthRatio and Rotation receive themed editors chosen by resource key.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class PieSeriesViewMetadata : IMetadataProvider<DevExpress.XtraCharts.PieSeriesView> {
        public void BuildMetadata(MetadataBuilder<DevExpress.XtraCharts.PieSeriesView> builder) {
            // These three grid-key calls match the ones used for area and radar area views, with
            // RuntimeExploding added.
            builder.Property(x => x.Border).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.FillStyle).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.RuntimeExploding).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            // This is the percent editor key that doughnut hole radius and spline tension also
            // use.
            builder.Property(x => x.MinAllowedSizePercentage).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Percent_PropertyGridEditor"));
            // HeightToWidthRatio borrows the bar-width editor key, as Area3D AreaWidth does.
            builder.Property(x => x.HeightToWidthRatio).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ChartDesignerBarWidth_PropertyGridEditor"));
            // Rotation borrows the border-thickness editor key, as pie 3D Depth does.
            builder.Property(x => x.Rotation).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ChartDesignerBorderThickness_PropertyGridEditor"));
        }
    }
}
