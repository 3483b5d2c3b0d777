/*
 * Gives the Thickness property of any BorderBase a dedicated themed editor in the chart designer's
 * property grid, in place of the default one.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    using DevExpress.Mvvm.DataAnnotations;
    using DevExpress.XtraCharts;
    using DevExpress.Xpf.Core.Native;
    using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
    using DevExpress.Xpf.Reports.UserDesigner.Themes;
    using DevExpress.Xpf.PropertyGrid;
    using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;

    public class BorderBaseMetadata : IMetadataProvider<BorderBase> {
        public void BuildMetadata(MetadataBuilder<BorderBase> builder) {
            // The theme key string selects the editor template. It is passed as a literal, so it
            // has to match the resource key exactly.
            builder.Property(x => x.Thickness).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ChartDesignerBorderThickness_PropertyGridEditor"));
        }
    }
}
