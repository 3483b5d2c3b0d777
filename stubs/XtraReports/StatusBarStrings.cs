// Plain stand-in for the framework's types (DevExpress.XtraReports.Localization), written from the library's calls:
// the status bar's strings are formats and labels its callers fill in (Native/StatusInfoHelper.cs), so they have defaults.
namespace DevExpress.XtraReports.Localization {
	public static partial class ReportLocalizer {
		static ReportLocalizer() {
			SetString(ReportStringId.StatusBar_XtraReport_Format, "{0} {{ {1} }}");
			SetString(ReportStringId.StatusBar_XRControl_Left, "Location");
			SetString(ReportStringId.StatusBar_XRControl_Top, "Size");
		}
	}
}
