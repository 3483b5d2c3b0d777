/*
 * Assigns the average true range indicator's points count the editor key shared with chart
 * designer border thickness, in line with the other indicators that expose a points count.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class AverageTrueRangeMetadata : IMetadataProvider<AverageTrueRange> {
        public void BuildMetadata(MetadataBuilder<AverageTrueRange> builder) {
            builder.Property(x => x.PointsCount)
                .PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ChartDesignerBorderThickness_PropertyGridEditor"));
        }
    }
}
