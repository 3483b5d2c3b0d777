/*
 * Lets the user pick a report layout, page orientation and field-width adjustment, offering a
 * different set of layouts depending on whether the wizard logic reports the report as grouped.
 */
using System.Collections.Generic;
using System.Linq;
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.DataAccess.DataSourceWizard;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.XtraReports.Wizards;
using DevExpress.XtraReports.Wizards.Views;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Pages {
	[POCOViewModel]
	public class ChooseReportLayoutPage : WizardPageBase, IChooseReportLayoutPageView, IReportWizardPage {
		public override string Description {
			get { return ReportDesignerStringId.ReportWizard_ChooseReportLayout.GetString(); }
		}

		public virtual IEnumerable<ReportLayout> ReportLayouts { get; protected set; }
		public virtual bool AdjustFieldWidth { get; set; }
		public virtual bool Portrait { get; set; }
		public virtual ReportLayout ReportLayout { get; set; }

		bool isGroupedReport;


		bool IChooseReportLayoutPageView.IsGroupedReport {
			get { return isGroupedReport; }
			// Every assignment, even of the same value, rebuilds the list and resets the
			// selection; before the first assignment ReportLayouts is null.
			set {
				isGroupedReport = value;
				UpdateAvailableReportLayouts();
			}
		}

		private void UpdateAvailableReportLayouts() {
			ReportLayouts = !isGroupedReport
				? new[] { ReportLayout.Columnar, ReportLayout.Tabular, ReportLayout.Justified }
				: new[] { ReportLayout.Stepped, ReportLayout.Outline1, ReportLayout.Outline2, ReportLayout.AlignLeft1, ReportLayout.AlignLeft2 };

			// Set after ReportLayouts so the choice is always in the new list: Columnar for an
			// ungrouped report, Stepped for a grouped one.
			ReportLayout = ReportLayouts.First();
		}
	}
}
