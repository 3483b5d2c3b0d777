/*
 * Supplies metadata for FullStackedSplineArea3DSeriesView, so the designer property grid edits
 * LineTensionPercent with the shared percent editor from a theme resource key.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class FullStackedSplineArea3DSeriesViewMetadata : IMetadataProvider<DevExpress.XtraCharts.FullStackedSplineArea3DSeriesView> {
        public void BuildMetadata(MetadataBuilder<DevExpress.XtraCharts.FullStackedSplineArea3DSeriesView> builder) {
            // The key is a plain string that must match a theme resource, and a typo is not caught
            // at compile time.
            builder.Property(x => x.LineTensionPercent).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Percent_PropertyGridEditor"));
        }
    }
}
