/*
 * Sets up the Pane property of PaneAnchorPoint with the pane editor from the theme. It also
 * registers ChangePaneOfAnchorPointAction as the custom action for that property, passing the
 * action as a Type rather than as an instance.
 */
using DevExpress.XtraCharts;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class PaneAnchorPointMetadata : IMetadataProvider<PaneAnchorPoint> {
        public void BuildMetadata(MetadataBuilder<PaneAnchorPoint> builder) {
            builder.Property(x => x.Pane)
                .PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Pane_PropertyGridEditor"))
                .CustomAction(typeof(ChangePaneOfAnchorPointAction));
        }
    }
}
