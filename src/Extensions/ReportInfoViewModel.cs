/*
 * One report of a ReportManagerService with its commands: print preview, edit in the designer,
 * rename (asking for the new name) and delete (asking for confirmation). Rename and delete change
 * the service's store, which then raises ReportsChanged.
 */
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.Xpf.Printing;

namespace DevExpress.Xpf.Reports.UserDesigner.Extensions {
	public class ReportInfoViewModel {
		readonly ReportManagerService service;
		public ReportInfoViewModel(ReportManagerService service, ReportInfo info) {
			DevExpress.Utils.Guard.ArgumentNotNull(service, "service");
			DevExpress.Utils.Guard.ArgumentNotNull(info, "info");
			this.service = service;
			Info = info;
			PreviewCommand = new DelegateCommand(() => service.ShowReport(null, Info, true, false, false));
			ShowCommand = new DelegateCommand(() => service.ShowReport(null, Info, false, true, false));
			RenameCommand = new DelegateCommand(Rename, () => !Info.IsReadOnly);
			DeleteCommand = new DelegateCommand(Delete, () => !Info.IsReadOnly);
		}
		public ReportInfo Info { get; private set; }
		public ICommand PreviewCommand { get; private set; }
		public ICommand ShowCommand { get; private set; }
		public ICommand RenameCommand { get; private set; }
		public ICommand DeleteCommand { get; private set; }
		Window OwnerWindow { get { return service.AssociatedObject == null ? null : Window.GetWindow(service.AssociatedObject); } }
		void Rename() {
			string name = service.ShowReportNameDialog(OwnerWindow, "RenameDialogTemplate", Info.Name, PrintingLocalizer.GetString(PrintingStringId.ChangeName));
			if(string.IsNullOrEmpty(name))
				return;
			Info.Name = name;
			service.UpdateReport(Info, null);
		}
		/// <summary>
		/// The confirmation dialog shows the report's name; closing it without OK keeps the report.
		/// </summary>
		void Delete() {
			if(service.ShowReportNameDialog(OwnerWindow, "DeleteDialogTemplate", Info.Name, PrintingLocalizer.GetString(PrintingStringId.Cmd_DeleteReport)) != null)
				service.RemoveReport(Info);
		}
	}
}
