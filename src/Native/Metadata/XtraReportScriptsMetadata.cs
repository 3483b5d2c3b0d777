/*
 * Configures property-grid metadata for XtraReportScripts. The object as a whole uses the
 * type-converter-to-string editor. Five report-level script events get the shared script editor
 * template: fill empty space, three parameter-request events and print progress.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class XtraReportScriptsMetadata : IMetadataProvider<XtraReportScripts> {
        public void BuildMetadata(MetadataBuilder<XtraReportScripts> builder) {
            // This type-level call applies to the XtraReportScripts value itself. The calls below
            // apply to its individual event members, so the two settings do not conflict.
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_UseTypeConverterToStringConversion_PropertyGridEditor"));
            builder.Property(x => x.OnFillEmptySpace).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
            // The three parameter-request events cover the moment before the request is shown,
            // submission, and each value change, and all of them use the same script key.
            builder.Property(x => x.OnParametersRequestBeforeShow).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
            builder.Property(x => x.OnParametersRequestSubmit).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
            builder.Property(x => x.OnParametersRequestValueChanged).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
            // Any further script event that should open the script editor needs its own line here,
            // since there is no type-wide rule for events.
            builder.Property(x => x.OnPrintProgress).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
        }
    }
}
