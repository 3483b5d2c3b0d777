/*
 * What the report menus of a ReportManagerService show: the reports the service keeps, rebuilt
 * whenever they change, with the service-wide commands to preview a generated report and to run
 * the new-report wizard.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using DevExpress.Mvvm;

namespace DevExpress.Xpf.Reports.UserDesigner.Extensions {
	public class ReportManagerServiceViewModel : BindableBase {
		readonly ReportManagerService service;
		IEnumerable<ReportInfoViewModel> reports;
		public ReportManagerServiceViewModel(ReportManagerService service) {
			DevExpress.Utils.Guard.ArgumentNotNull(service, "service");
			this.service = service;
			ShowReportPreviewCommand = new DelegateCommand(() => service.ShowReport(null, null, true, false, false));
			ShowReportWizardCommand = new DelegateCommand(() => service.ShowReport(null, null, false, false, true));
			service.ReportsChanged += (s, e) => reports = null;
		}
		public ReportManagerService Service { get { return service; } }
		/// <summary>
		/// Read from the service on first use after each change of its reports.
		/// </summary>
		public IEnumerable<ReportInfoViewModel> Reports {
			get { return reports ?? (reports = service.GetReports().Select(x => new ReportInfoViewModel(service, x)).ToArray()); }
		}
		public bool IsPrintPreviewAvailable { get { return service.HasPreview; } }
		public ICommand ShowReportPreviewCommand { get; private set; }
		public ICommand ShowReportWizardCommand { get; private set; }
	}
}
