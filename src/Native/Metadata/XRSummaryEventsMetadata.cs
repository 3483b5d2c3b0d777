/*
 * Registers designer metadata for summary script events. Each of the three event properties on
 * XRSummaryEvents is shown in the property grid with the same script editor, which is looked up by
 * a theme resource key.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class XRSummaryEventsMetadata : IMetadataProvider<XRSummaryEvents> {
        /// <summary>
        /// Each Property call picks one member by lambda, and the chained PropertyGridEditor call
        /// attaches the shared editor template to that member only.
        /// </summary>
        public void BuildMetadata(MetadataBuilder<XRSummaryEvents> builder) {
            builder.Property(x => x.OnRowChanged).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
            builder.Property(x => x.OnGetResult).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
            builder.Property(x => x.OnReset).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
        }
    }
}
