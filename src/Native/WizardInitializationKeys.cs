/*
 * IsOpenedReport is true only when the report's Extensions hold a WizardContextKey entry equal to
 * OpenedReport. A missing key or any other value gives false.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	using DevExpress.XtraReports.UI;

	public static class WizardInitializationKeys {
		public const string OpenedReport = "OpenedReport";
		public const string NewReport = "NewReport";
		public static bool IsOpenedReport(this XtraReport report) {
			string wizardContextKey = null;
			return report.Extensions.TryGetValue("WizardContextKey", out wizardContextKey) && wizardContextKey == OpenedReport;
		}
	}
}
