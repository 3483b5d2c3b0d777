/*
 * Gives the rate of change indicator's points count the editor key used for chart designer border
 * thickness, so it is edited the same way as the other indicators' counts.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class RateOfChangeMetadata : IMetadataProvider<RateOfChange> {
        public void BuildMetadata(MetadataBuilder<RateOfChange> builder) {
            builder.Property(x => x.PointsCount)
                .PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ChartDesignerBorderThickness_PropertyGridEditor"));
        }
    }
}
