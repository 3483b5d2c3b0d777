/*
 * Registers fluent metadata for Area3DSeriesView through the DevExpress MVVM IMetadataProvider
 * interface, so its AreaWidth property gets a property-grid editor resolved from a theme resource
 * key.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class Area3DSeriesViewMetadata : IMetadataProvider<DevExpress.XtraCharts.Area3DSeriesView> {
        public void BuildMetadata(MetadataBuilder<DevExpress.XtraCharts.Area3DSeriesView> builder) {
            // AreaWidth reuses the bar-width editor key instead of a key of its own.
            builder.Property(x => x.AreaWidth).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ChartDesignerBarWidth_PropertyGridEditor"));
        }
    }
}
