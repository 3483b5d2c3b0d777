/*
 * Contract for managing stored reports. GenerateReport or GetReport produces an XtraReport, and
 * SaveReport returns a ReportInfo. UpdateReport and RemoveReport take that ReportInfo back, and
 * GetReports lists every stored entry. ShowReport displays a report, and ReportsChanged tells
 * listeners when the set of reports changes.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Extensions {
	using System;
	using System.Windows;
	using System.Collections.Generic;
	using DevExpress.Mvvm;
	using DevExpress.XtraReports.UI;
	using DevExpress.Xpf.Printing;
	using DevExpress.Xpf.Reports.UserDesigner.Native.Wizard;

	public interface IReportManagerService {
		XtraReport GenerateReport(XtraReport initialReport = null);
		void AssignDataSource(XtraReport report);
		ReportInfo SaveReport(XtraReport report);
		void RemoveReport(ReportInfo info);
		XtraReport GetReport(ReportInfo info);
		void UpdateReport(ReportInfo info, XtraReport report = null);
		IEnumerable<ReportInfo> GetReports();
		bool HasPreview { get; }
		void ShowReport(XtraReport report, ReportInfo info, bool forcePreview, bool forceEdit, bool showWizard);
		event EventHandler ReportsChanged;
	}
}
