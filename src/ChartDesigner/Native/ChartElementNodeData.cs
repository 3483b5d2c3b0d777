/*
 * Tags a chart element node as holding nothing, a data source, or points.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	public enum ChartElementNodeData {
		None,
		DataSource,
		Points,
	}
}
