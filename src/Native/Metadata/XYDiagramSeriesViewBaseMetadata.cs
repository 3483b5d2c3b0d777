/*
 * Sets up the property grid for the shared XY series view base. AxisX, AxisY and Pane each get a
 * themed editor chosen by its own theme key. Shadow is tagged to stay off the chart designer's
 * options tab.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    using DevExpress.Mvvm.DataAnnotations;
    using DevExpress.XtraCharts;
    using DevExpress.Xpf.Core.Native;
    using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
    using DevExpress.Xpf.Reports.UserDesigner.Themes;
    using DevExpress.Xpf.PropertyGrid;
    using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;

    public class XYDiagramSeriesViewBaseMetadata : IMetadataProvider<XYDiagramSeriesViewBase> {
        public void BuildMetadata(MetadataBuilder<XYDiagramSeriesViewBase> builder) {
            // AxisX and AxisY have separate theme keys, so each axis can use its own editor
            // template.
            builder.Property(x => x.AxisX).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_AxisX_PropertyGridEditor")); 
            builder.Property(x => x.AxisY).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_AxisY_PropertyGridEditor"));
            // Shadow is the only member here that is tagged rather than given an editor.
            builder.Property(x => x.Shadow).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            // Pane gets a themed editor keyed by its own resource name, like the two axes.
            builder.Property(x => x.Pane).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Pane_PropertyGridEditor"));
        }
    }
}
