/*
 * Supplies property grid metadata for chart legends by tagging eighteen Legend properties with the
 * HideInChartDesignerOptionsTab key, covering layout, docking, item visibility and appearance.
 * Each Property call selects one member by lambda expression and attaches the same key to it. No
 * editors or custom actions are set for Legend here, only the key.
 */
using DevExpress.XtraCharts;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using System.Drawing;
using DevExpress.Utils;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class LegendMetadata : IMetadataProvider<Legend> {
        public void BuildMetadata(MetadataBuilder<Legend> builder) {
            // Layout and sizing members: the padding, the largest share of the chart the legend
            // may take horizontally and vertically, and the text offset.
            builder.Property(x => x.Padding).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.MaxHorizontalPercentage).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.MaxVerticalPercentage).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.TextOffset).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            // Custom items, the docking target, the item visibility mode, both indents and the
            // margins carry the same key as the layout members above.
            builder.Property(x => x.CustomItems).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.DockTarget).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.ItemVisibilityMode).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.VerticalIndent).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.HorizontalIndent).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.Margins).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            // The appearance members from here to the end all get the same key: background color
            // and image, border, antialiasing, fill, font, marker size and shadow. A new Legend
            // property that should be treated the same way needs one more line of this form.
            builder.Property(x => x.BackColor).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.BackImage).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.Border).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.EnableAntialiasing).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.FillStyle).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.Font).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.MarkerSize).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.Shadow).PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
        }
    }
}
