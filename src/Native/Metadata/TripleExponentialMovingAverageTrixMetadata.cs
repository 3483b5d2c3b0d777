/*
 * Gives the triple exponential moving average indicator's points count the chart designer border
 * thickness editor key; this is its only setting and matches the other indicators' points count
 * editors.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class TripleExponentialMovingAverageTrixMetadata : IMetadataProvider<TripleExponentialMovingAverageTrix> {
        public void BuildMetadata(MetadataBuilder<TripleExponentialMovingAverageTrix> builder) {
            builder.Property(x => x.PointsCount)
                .PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ChartDesignerBorderThickness_PropertyGridEditor"));
        }
    }
}
