/*
 * Creates a preview copy of a report that shares the original's data settings and several printing
 * system services.
 */
using ReportExtensions = DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.DataAccess.Wizard.Services;
using DevExpress.Entity.ProjectModel;
using DevExpress.Mvvm.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Printing;
using DevExpress.XtraReports.Native;
using DevExpress.XtraReports.UI;
using System;

namespace DevExpress.Xpf.Reports.UserDesigner {
	static class XtraReportExtensions {
		public static XtraReport CloneForPreview(this XtraReport report, Action<XtraReport, XtraReport> callback = null) {
			Guard.ArgumentNotNull(report, "report");
			XtraReport clone = null;
			// The clone is assigned inside the delegate, so it is non-null only after
			// DoWithDesignMode has run the delegate.
			ReportExtensions.DesignSite.DoWithDesignMode(report, x => {
				clone = (XtraReport)x.CloneReport(true);
				clone.CopyDataProperties(x);
			});
			// Each of these four services is passed from the original report's printing system to
			// the clone's.
			clone.PrintingSystem.OptionalReplaceService<IApplicationPathService>(report.PrintingSystem);
			clone.PrintingSystem.OptionalReplaceService<IConnectionProviderService>(report.PrintingSystem);
			clone.PrintingSystem.OptionalReplaceService<ISolutionTypesProvider>(report.PrintingSystem);
			clone.PrintingSystem.OptionalReplaceService<GdiPlusImageRenderHook>(report.PrintingSystem);
			// Runs last, once the clone has its services, and receives the original report and
			// then the clone; an omitted callback is null and Do skips it.
			callback.Do(x => x(report, clone));
			return clone;
		}
	}
}
