/*
 * Builds reports from a grid table view: the attached view, cast to a grid view factory, supplies
 * both the report layout and its data source and member. GenerateReport fills the given report, or
 * a new one, from the factory and then binds the data.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Extensions {
	using DevExpress.Mvvm.UI.Interactivity;
	using DevExpress.Xpf.Grid;
	using DevExpress.XtraExport.Helpers;
	using DevExpress.Xpf.Grid.Printing;
	using DevExpress.XtraReports.UI;

	[TargetType(typeof(TableView))]
	public class GridReportManagerService : ReportManagerService {
		/// <summary>
		/// The cast runs on every access.
		/// </summary>
		IGridViewFactory<ColumnWrapper, RowBaseWrapper> Factory { get { return (IGridViewFactory<ColumnWrapper, RowBaseWrapper>)AssociatedObject; } }

		public override void AssignDataSource(XtraReport report) {
			report.DataSource = Factory.GetDataSource();
			report.DataMember = Factory.GetDataMember();
		}
		public override bool HasPreview {
			get {
				return true;
			}
		}
		public override XtraReport GenerateReport(XtraReport initialReport) {
			initialReport = initialReport ?? new XtraReport();
			initialReport.Generate(Factory);
			AssignDataSource(initialReport);
			return initialReport;
		}
	}
}
