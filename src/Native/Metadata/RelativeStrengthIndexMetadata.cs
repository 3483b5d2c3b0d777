/*
 * Assigns the relative strength index's points count the chart designer border thickness editor
 * key, the only setting made for this indicator, shared with the other points count settings.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class RelativeStrengthIndexMetadata : IMetadataProvider<RelativeStrengthIndex> {
        public void BuildMetadata(MetadataBuilder<RelativeStrengthIndex> builder) {
            builder.Property(x => x.PointsCount)
                .PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ChartDesignerBorderThickness_PropertyGridEditor"));
        }
    }
}
