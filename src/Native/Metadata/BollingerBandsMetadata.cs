/*
 * Combines the two patterns used for indicators elsewhere: the bands line style is hidden from the
 * chart designer's options tab, and the points count gets the border thickness editor key.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class BollingerBandsMetadata : IMetadataProvider<BollingerBands> {
        public void BuildMetadata(MetadataBuilder<BollingerBands> builder) {
            builder.Property(x => x.BandsLineStyle)
                .PropertyGridKey(PropertyGridKey.HideInChartDesignerOptionsTab);
            builder.Property(x => x.PointsCount)
                .PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ChartDesignerBorderThickness_PropertyGridEditor"));
        }
    }
}
