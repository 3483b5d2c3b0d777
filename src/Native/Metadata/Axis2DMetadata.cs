/*
 * Sets up property-grid metadata for 2D chart axes. VisibilityInPanes gets a dedicated themed
 * editor, and the other listed axis properties are tagged to be hidden from the chart designer's
 * options tab.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.XtraCharts;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class Axis2DMetadata : IMetadataProvider<Axis2D> {
        public void BuildMetadata(MetadataBuilder<Axis2D> builder) {
            // The resource key selects the themed editor for the pane-to-visibility mapping; this
            // property is not hidden.
            builder.Property(x => x.VisibilityInPanes)
                .PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_VisibilityInPanes_PropertyGridEditor"));
            // Strips, ConstantLines, LabelVisibilityMode, Tickmarks, CrosshairAxisLabelOptions,
            // Color, Thickness, InterlacedFillStyle and CustomLabels each get the same hide key.
            builder.Property(x => x.Strips)
                .PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.ConstantLines)
                .PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.LabelVisibilityMode)
                .PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.Tickmarks)
                .PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.CrosshairAxisLabelOptions)
                .PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.Color)
                .PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.Thickness)
                .PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.InterlacedFillStyle)
                .PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.CustomLabels)
                .PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
        }
    }
}
