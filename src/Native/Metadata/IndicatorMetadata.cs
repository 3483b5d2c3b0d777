/*
 * Marks five indicator properties with the key that hides them from the chart designer's options
 * tab: legend check state, checkability, line style, color and legend. Each property is set by its
 * own builder call, and the calls need no set order.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class IndicatorMetadata : IMetadataProvider<Indicator> {
        public void BuildMetadata(MetadataBuilder<Indicator> builder) {
            builder.Property(x => x.CheckedInLegend)
                .PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.LineStyle)
                .PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.Color)
                .PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.CheckableInLegend)
                .PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            // Legend is the only property here that also gets an editor key, so it keeps a chosen
            // editor wherever the grid still shows it outside that tab.
            builder.Property(x => x.Legend)
                .PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Legend_PropertyGridEditor"))
                .PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
        }
    }
}
