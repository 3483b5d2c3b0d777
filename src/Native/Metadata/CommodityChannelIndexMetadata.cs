/*
 * Edits the commodity channel index's points count with the editor key used for chart designer
 * border thickness, the same single setting the other indicators with a points count receive.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class CommodityChannelIndexMetadata : IMetadataProvider<CommodityChannelIndex> {
        public void BuildMetadata(MetadataBuilder<CommodityChannelIndex> builder) {
            builder.Property(x => x.PointsCount)
                .PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ChartDesignerBorderThickness_PropertyGridEditor"));
        }
    }
}
