/*
 * Assigns a theme-keyed grid editor to the subreport's ReportSourceUrl property, the only property
 * this provider configures.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.Metadata {
    public class XRSubreportMetadata : IMetadataProvider<XRSubreport> {
        public void BuildMetadata(MetadataBuilder<XRSubreport> builder) {
            // The key is a plain string, so a mismatch with the theme resource name is not caught
            // at compile time.
            builder.Property(x => x.ReportSourceUrl).PropertyGridEditor(new PropertyGridEditorThemeKeyExtension("DevExpress_Xpf_Reports_UserDesigner_PropertyGrid_PropertyDefinitions_ReportSourceUrl_PropertyGridEditor"));
        }
    }
}
