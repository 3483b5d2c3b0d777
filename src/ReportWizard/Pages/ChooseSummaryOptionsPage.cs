/*
 * Shows per-column summary options supplied by the wizard logic, together with a flag for ignoring
 * null values.
 */
using System.Collections.Generic;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.DataAccess.DataSourceWizard;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.XtraReports.Wizards;
using DevExpress.XtraReports.Wizards.Views;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Pages {
	[POCOViewModel]
	public class ChooseSummaryOptionsPage : WizardPageBase, IChooseSummaryOptionsPageView, IReportWizardPage {
		public override string Description {
			get { return ReportDesignerStringId.ReportWizard_SummaryOptions.GetString(); }
		}

		public virtual bool IgnoreNullValues { get; set; }
		public virtual IEnumerable<ColumnInfoSummaryOptions> SummaryOptions { get; protected set; }


		/// <summary>
		/// Keeps the given array itself rather than a copy, so the page and the caller share the
		/// same array.
		/// </summary>
		void IChooseSummaryOptionsPageView.FillSummaryOptions(ColumnInfoSummaryOptions[] summaryOptions) {
			SummaryOptions = summaryOptions;
		}
		void IChooseSummaryOptionsPageView.ShowWaitIndicator(bool show) {
			
		}
	}
}
