/*
 * Supplies an XtraReport, with an overload that takes a title for a new report.
 */
namespace DevExpress.Xpf.Reports.UserDesigner {
	using DevExpress.XtraReports.UI;

	public interface IReportProvider {
		XtraReport GetReport();
		XtraReport GetReport(string newReportTitle);
	}
}
