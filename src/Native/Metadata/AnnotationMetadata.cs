/*
 * Sets up property-grid metadata for chart annotations: ShapeFillet gets the themed editor keyed
 * for border width, and the remaining configured properties are tagged to be hidden from the chart
 * designer's options tab.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.XtraCharts;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class AnnotationMetadata : IMetadataProvider<Annotation> {
        public void BuildMetadata(MetadataBuilder<Annotation> builder) {
            builder.Property(x => x.ShapeFillet)
                .PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_BorderWidth_PropertyGridEditor"));
            // Border, FillStyle, Shadow, Padding, ZOrder, Height and Width each get the same
            // HideInChartDesignerOptionsTab key.
            builder.Property(x => x.Border)
                .PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.FillStyle)
                .PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.Shadow)
                .PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.Padding)
                .PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.ZOrder)
                .PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.Height)
                .PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.Width)
                .PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
        }
    }
}
