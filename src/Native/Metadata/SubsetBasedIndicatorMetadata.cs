/*
 * Sets the editor for the points count of subset-based indicators to the key also used for chart
 * designer border thickness, so this count is edited with that same editor.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class SubsetBasedIndicatorMetadata : IMetadataProvider<SubsetBasedIndicator> {
        public void BuildMetadata(MetadataBuilder<SubsetBasedIndicator> builder) {
            builder.Property(x => x.PointsCount)
                .PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ChartDesignerBorderThickness_PropertyGridEditor"));
        }
    }
}
