/*
 * Supplies DoughnutSeriesView metadata for the designer property grid, giving HoleRadiusPercent
 * the shared percent editor resolved from a theme resource key.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class DoughnutSeriesViewMetadata : IMetadataProvider<DevExpress.XtraCharts.DoughnutSeriesView> {
        public void BuildMetadata(MetadataBuilder<DevExpress.XtraCharts.DoughnutSeriesView> builder) {
            // The spline tension and pie minimum-size properties use this same percent key.
            builder.Property(x => x.HoleRadiusPercent).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Percent_PropertyGridEditor"));
        }
    }
}
