/*
 * Lets a chart node hand out a collection for editing, typed only as object.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	interface IChartCollectionNode {
		object GetEditableCollection();
	}
}
