/*
 * Configures how AreaSeriesViewBase properties appear in the report designer's property grid.
 * Transparency gets a themed editor, and Border and FillStyle are tagged with a grid key.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class AreaSeriesViewBaseMetadata : IMetadataProvider<DevExpress.XtraCharts.AreaSeriesViewBase> {
        public void BuildMetadata(MetadataBuilder<DevExpress.XtraCharts.AreaSeriesViewBase> builder) {
            // RadarAreaSeriesView uses this same transparency editor key.
            builder.Property(x => x.Transparency).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ChartElementTransparency_PropertyGridEditor"));
            // Border and FillStyle share the HideInChartDesignerOptionsTab key, and each Property
            // call configures only its own member.
            builder.Property(x => x.Border).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.FillStyle).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
        }
    }
}
