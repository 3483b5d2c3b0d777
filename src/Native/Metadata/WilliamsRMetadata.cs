/*
 * Gives the PointsCount property of WilliamsR the property grid editor registered under the
 * ChartDesignerBorderThickness theme key. This is the only metadata the provider sets for that
 * type.
 */
using DevExpress.XtraCharts;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Core.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class WilliamsRMetadata : IMetadataProvider<WilliamsR> {
        public void BuildMetadata(MetadataBuilder<WilliamsR> builder) {
            builder.Property(x => x.PointsCount).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ChartDesignerBorderThickness_PropertyGridEditor"));
        }
    }
}
