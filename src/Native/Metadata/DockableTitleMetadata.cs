/*
 * Gives the Indent property of DockableTitle the property grid editor found under the LineLength
 * theme key, so indents are edited with the same editor template as line lengths.
 */
using DevExpress.XtraCharts;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Core.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class DockableTitleMetadata : IMetadataProvider<DockableTitle> {
        public void BuildMetadata(MetadataBuilder<DockableTitle> builder) {
            builder.Property(x => x.Indent).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_LineLength_PropertyGridEditor"));
        }
    }
}
