/*
 * Gives the pane property of separate-pane indicators a dedicated pane editor key, the only
 * setting made here; the editor is identified solely by this string.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class SeparatePaneIndicatorMetadata : IMetadataProvider<SeparatePaneIndicator> {
        public void BuildMetadata(MetadataBuilder<SeparatePaneIndicator> builder) {
            builder.Property(x => x.Pane)
                .PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Pane_PropertyGridEditor"));
        }
    }
}
