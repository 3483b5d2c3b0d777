/*
 * Lets the user choose among the Tabular, Cross and Master report types and notifies the wizard
 * logic each time the choice changes.
 */
using System;
using System.Collections.Generic;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.DataAccess.DataSourceWizard;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.XtraReports.Wizards;
using DevExpress.XtraReports.Wizards.Views;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Pages {
	[POCOViewModel]
	public class ChooseReportTypePage : WizardPageBase, IChooseReportTypePageView, IReportWizardPage {
		event EventHandler reportTypeChanged;
		public override string Description {
			get { return ReportDesignerStringId.ReportWizard_ChooseReportType.GetString(); }
		}

		#region Implementation of IChooseReportTypePageView
		event EventHandler IChooseReportTypePageView.ReportTypeChanged {
			add { reportTypeChanged += value; }
			remove { reportTypeChanged -= value; }
		}
		#endregion

		public IEnumerable<ReportType> ReportTypes {
			get { return GetAvailableReportTypes(); }
		}
		public virtual ReportType ReportType { get; set; }

		/// <summary>
		/// Run by the POCO view model when ReportType changes; Do skips the invoke when the wizard
		/// logic has not subscribed.
		/// </summary>
		protected void OnReportTypeChanged() {
			reportTypeChanged.Do(x => x.Invoke(this, EventArgs.Empty));
		}

		IEnumerable<ReportType> types;

		/// <summary>
		/// Builds the array on the first call and returns the cached instance afterwards; an
		/// override replaces both the list and the caching.
		/// </summary>
		protected virtual IEnumerable<ReportType> GetAvailableReportTypes() {
			return types ?? (types = new [] { ReportType.Tabular, ReportType.Cross, ReportType.Master});
		}
	}
}
