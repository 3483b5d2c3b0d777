/*
 * Sets a theme-keyed property-grid editor on ChartPaletteColorizerBase.PaletteName, a single
 * property rather than the whole type, so no other colorizer member gets an editor from this
 * provider.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class ChartPaletteColorizerBaseMetadata : IMetadataProvider<ChartPaletteColorizerBase>  {
        public void BuildMetadata(MetadataBuilder<ChartPaletteColorizerBase> builder) {
            builder.Property(x => x.PaletteName).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_PaletteName_PropertyGridEditor"));
        }
    }
}
