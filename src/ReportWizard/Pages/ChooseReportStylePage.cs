/*
 * Offers a fixed list of five report styles and exposes the chosen one to the wizard logic as a
 * ReportStyleId.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Xaml;
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.DataAccess.DataSourceWizard;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.XtraReports.Wizards;
using DevExpress.XtraReports.Wizards.Views;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Pages {
	[POCOViewModel]
	public class ChooseReportStylePage : WizardPageBase, IChooseReportStylePageView, IReportWizardPage {
		public IEnumerable<ReportStyleViewModel> ReportStyles { get; private set; }
		public virtual ReportStyleViewModel SelectedReportStyle { get; set; }

		public ChooseReportStylePage() {
			// The list is built once here and never replaced, and ModernBlue, being first, is
			// preselected so the page starts with a valid choice.
			ReportStyles = new[]{
				new ReportStyleViewModel(ReportStyleId.ModernBlue), new ReportStyleViewModel(ReportStyleId.Corporate),
				new ReportStyleViewModel(ReportStyleId.Module), new ReportStyleViewModel(ReportStyleId.ModernOrange),
				new ReportStyleViewModel(ReportStyleId.BackNav) };

			SelectedReportStyle = ReportStyles.First();
		}

		#region Implementation of IChooseReportStylePageView
		ReportStyleId IChooseReportStylePageView.ReportStyleId {
			get { return SelectedReportStyle.StyleId; }
			// Selects the view model whose StyleId matches; an id not among the five sets
			// SelectedReportStyle to null.
			set { SelectedReportStyle = ReportStyles.FirstOrDefault(x => x.StyleId == value); }
		}
		#endregion

		public override string Description {
			get { return ReportDesignerStringId.ReportWizard_ChooseReportStyle.GetString(); }
		}
	}
}
