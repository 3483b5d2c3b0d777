/*
 * Convenience overloads that funnel into the service's five-argument ShowReport and two-argument
 * UpdateReport, passing null for the report or info they do not take. ShowReportWizard sets only
 * the wizard flag, which ReportManagerService treats as overriding the other arguments.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Extensions {
	using DevExpress.Xpf.Core;
	using DevExpress.XtraReports.UI;

	public static class IReportManagerServiceExtensions {
		public static void ShowReport(this IReportManagerService self, XtraReport report, bool forcePreview = false, bool forceEdit = false) {
			self.ShowReport(report, null, forcePreview, forceEdit, false);
		}
		public static void ShowReport(this IReportManagerService self, ReportInfo info, bool forcePreview = false, bool forceEdit = false) {
			self.ShowReport(null, info, forcePreview, forceEdit, false);
		}
		public static void ShowReportWizard(this IReportManagerService self) {
			self.ShowReport(null, null, false, false, true);
		}
		public static void UpdateReport(this IReportManagerService self, ReportInfo info) {
			self.UpdateReport(info, null);
		}
		public static void UpdateReport(this IReportManagerService self, XtraReport report) {
			self.UpdateReport(null, report);
		}
	}
}
