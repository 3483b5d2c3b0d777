/*
 * Names three chart designer tabs: Options, Properties and Data, in that order.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner {
	public enum ChartDesignerTab {
		Options,
		Properties,
		Data,
	}
}
