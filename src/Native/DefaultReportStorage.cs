/*
 * The designer's storage when none is set: reports are .repx files, and a report's key is the full
 * name of its file. Open and Save As ask for the file through the designer's file dialogs. With a
 * designer, a report is loaded through its loading controller, which checks the report's scripts
 * against the restriction level of the designer options.
 */
using System;
using System.IO;
using DevExpress.Mvvm;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class DefaultReportStorage : IReportStorage {
		const string Filter = "Report files (*.repx)|*.repx|All files (*.*)|*.*";
		const string DefaultExtension = "repx";
		readonly IReportDesignerUI designer;
		public DefaultReportStorage() { }
		public DefaultReportStorage(IReportDesignerUI designer) {
			this.designer = designer;
		}
		bool IReportStorage.CanCreateNew() { return true; }
		XtraReport IReportStorage.CreateNew() { return XtraReport.GetDefaultReport(); }
		XtraReport IReportStorage.CreateNewSubreport() { return null; }
		bool IReportStorage.CanOpen() { return true; }
		string IReportStorage.Open(IReportDesignerUI designer) {
			string fileName = null;
			designer.DoWithOpenFileDialogService(dialog => {
				dialog.Filter = Filter;
				if(dialog.ShowDialog())
					fileName = dialog.File.GetFullFileName();
			});
			return fileName;
		}
		XtraReport IReportStorage.Load(string reportID, IReportSerializer designerReportSerializer) {
			using(var stream = new FileStream(reportID, FileMode.Open, FileAccess.Read)) {
				var report = designer != null ? new ReportLoadingController(designer).LoadReport(stream, reportID) : designerReportSerializer.Load(stream);
				if(report != null)
					report.SourceUrl = reportID;
				return report;
			}
		}
		/// <summary>
		/// Save As, or a report that has no file yet, asks for the file name; null means cancelled.
		/// </summary>
		string IReportStorage.Save(string reportID, IReportProvider reportProvider, bool saveAs, string reportTitle, IReportDesignerUI designer) {
			string fileName = reportID;
			if(saveAs || string.IsNullOrEmpty(fileName)) {
				fileName = null;
				designer.DoWithSaveFileDialogService(dialog => {
					dialog.Filter = Filter;
					dialog.DefaultExt = DefaultExtension;
					dialog.DefaultFileName = reportTitle;
					if(dialog.ShowDialog())
						fileName = dialog.File.GetFullFileName();
				});
				if(string.IsNullOrEmpty(fileName))
					return null;
			}
			using(var stream = new FileStream(fileName, FileMode.Create, FileAccess.Write)) {
				var report = fileName == reportID ? reportProvider.GetReport() : reportProvider.GetReport(Path.GetFileNameWithoutExtension(fileName));
				designer.ReportSerializer.Save(stream, report);
			}
			return fileName;
		}
		string IReportStorage.GetErrorMessage(Exception exception) { return null; }
	}
}
