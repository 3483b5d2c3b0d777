/*
 * Gives the Chaikins volatility indicator's points count the same property grid editor key as
 * chart designer border thickness; changing the key here affects only this indicator's count.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class ChaikinsVolatilityMetadata : IMetadataProvider<ChaikinsVolatility> {
        public void BuildMetadata(MetadataBuilder<ChaikinsVolatility> builder) {
            builder.Property(x => x.PointsCount)
                .PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ChartDesignerBorderThickness_PropertyGridEditor"));
        }
    }
}
