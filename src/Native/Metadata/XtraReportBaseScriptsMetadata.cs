/*
 * Attaches the shared script editor template to three script event properties of
 * XtraReportBaseScripts. As a result, the property grid edits the data-source-demanded,
 * band-height-changed and data-source-row-changed handlers the same way.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class XtraReportBaseScriptsMetadata : IMetadataProvider<XtraReportBaseScripts> {
        public void BuildMetadata(MetadataBuilder<XtraReportBaseScripts> builder) {
            // The key string is repeated on each line, so changing the script editor means
            // updating every occurrence here and in the other script metadata classes.
            builder.Property(x => x.OnDataSourceDemanded).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
            builder.Property(x => x.OnBandHeightChanged).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
            builder.Property(x => x.OnDataSourceRowChanged).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_Scripts_PropertyGridEditor"));
        }
    }
}
