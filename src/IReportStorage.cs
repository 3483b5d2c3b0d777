/*
 * Report storage contract keyed by string IDs: Open and Save return an ID, Load turns an ID back
 * into a report, and the Can methods gate creating and opening.
 */
using System;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner {
	public interface IReportStorage {
		bool CanCreateNew();
		XtraReport CreateNew();
		XtraReport CreateNewSubreport();
		bool CanOpen();
		string Open(IReportDesignerUI designer);
		XtraReport Load(string reportID, IReportSerializer designerReportSerializer);
		string Save(string reportID, IReportProvider reportProvider, bool saveAs, string reportTitle, IReportDesignerUI designer);
		string GetErrorMessage(Exception exception);
	}
}
