/*
 * Sets a theme-keyed property-grid editor on ConstantLine.Legend alone; this key is specific to
 * Legend, unlike the shared type-converter key that several other providers use.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class ConstantLineMetadata : IMetadataProvider<ConstantLine>  {
        public void BuildMetadata(MetadataBuilder<ConstantLine> builder) {
            builder.Property(x => x.Legend).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Legend_PropertyGridEditor"));
        }
    }
}
