/*
 * Sets the detrended price oscillator's points count to use the chart designer border thickness
 * editor key; no other property of this indicator is configured here.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class DetrendedPriceOscillatorMetadata : IMetadataProvider<DetrendedPriceOscillator> {
        public void BuildMetadata(MetadataBuilder<DetrendedPriceOscillator> builder) {
            builder.Property(x => x.PointsCount)
                .PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ChartDesignerBorderThickness_PropertyGridEditor"));
        }
    }
}
