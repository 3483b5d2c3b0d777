/*
 * Edits the standard deviation indicator's points count with the border thickness editor key from
 * the chart designer, matching every other points count configured in these files.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class StandardDeviationMetadata : IMetadataProvider<StandardDeviation> {
        public void BuildMetadata(MetadataBuilder<StandardDeviation> builder) {
            builder.Property(x => x.PointsCount)
                .PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ChartDesignerBorderThickness_PropertyGridEditor"));
        }
    }
}
