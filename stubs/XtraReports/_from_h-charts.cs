// Plain stand-in for the framework's report types that sit on chart elements, written from the library's calls (from h-charts, for h-reports to fold in).
namespace DevExpress.XtraReports.UI {
	public class ValueBinding {
		public ValueBinding(object dataSource, string dataMember) { DataSource = dataSource; DataMember = dataMember; }
		public object DataSource { get; private set; }
		public string DataMember { get; private set; }
	}
	public class XRDataFilter : DevExpress.XtraCharts.DataFilter { public ValueBinding ValueBinding { get; set; } }
}
