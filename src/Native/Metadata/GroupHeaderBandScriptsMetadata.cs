/*
 * Routes the three sorting-summary script properties of GroupHeaderBandScripts to the shared
 * scripts editor also used for OnGetValue and OnBandLevelChanged, so each of these script
 * properties shows the same editor.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class GroupHeaderBandScriptsMetadata : IMetadataProvider<GroupHeaderBandScripts> {
        public void BuildMetadata(MetadataBuilder<GroupHeaderBandScripts> builder) {
            // The key is repeated per property because each builder.Property call configures one
            // member only.
            builder.Property(x => x.OnSortingSummaryGetResult).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
            builder.Property(x => x.OnSortingSummaryReset).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
            builder.Property(x => x.OnSortingSummaryRowChanged).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
        }
    }
}
