/*
 * Builds property-grid metadata for XtraReport. It sets a default editor for the report, dedicated
 * editors for printer name and script references, a page-size action on paper kind, and hides the
 * schema and stylesheet path. When a global script permission manager exists and its mode denies
 * script execution, the three script-related properties are hidden as well.
 */
using System.Drawing.Printing;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
using DevExpress.XtraReports.Security;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class XtraReportMetadata : IMetadataProvider<XtraReport> {
        public void BuildMetadata(MetadataBuilder<XtraReport> builder) {
            builder.PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_UseTypeConverterToStringConversion_PropertyGridEditor"));
            builder.Property(x => x.PrinterName).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_PrinterName_PropertyGridEditor"));
            // Changing PaperKind triggers AffectsPageSizeAction, which is registered by type
            // rather than as an instance.
            builder.Property(x => x.PaperKind).CustomAction(typeof(AffectsPageSizeAction));
            builder.Property(x => x.DataSourceSchema).Hidden();
            builder.Property(x => x.ScriptReferences).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_StringCollection_PropertyGridEditor"));
            builder.Property(x => x.StyleSheetPath).Hidden();
            // With no global manager, the script properties stay visible. The check is evaluated
            // each time BuildMetadata runs.
            if(ScriptPermissionManager.GlobalInstance != null && ScriptPermissionManager.GlobalInstance.ScriptExecutionMode == ExecutionMode.Deny) {
                builder.Property(x => x.Scripts).Hidden();
                // ScriptReferences already received an editor above, and this call additionally
                // marks it hidden under the deny mode.
                builder.Property(x => x.ScriptReferences).Hidden();
                builder.Property(x => x.ScriptLanguage).Hidden();
            }
        }
    }
}
