/*
 * Extends the data source wizard customization service with report wizard customization and report
 * creation from a model, and separately exposes an original and a new report.
 */
using DevExpress.Xpf.DataAccess.DataSourceWizard;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Wizards;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard {
	public interface IWizardCustomizationService : IDataSourceWizardCustomizationService {
		void CustomizeReportWizard(ReportWizardCustomizationModel customization, ViewModelSourceIntegrityContainer container);
		/// <summary>
		/// Returns the report through the out parameter and reports success through the bool.
		/// </summary>
		bool TryCreateReport(XtraReportModel model, out XtraReport report);
	}
	public interface IWizardReportProvider {
		XtraReport OriginalReport { get; }
		XtraReport NewReport { get; }
	}
}
