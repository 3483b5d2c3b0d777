/*
 * Design-surface item of a chart series: besides the label and view of any series it lists the
 * series' points.
 */
using System.Collections.Generic;
using DevExpress.Mvvm.Native;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class ChartSeriesDiagramItem : ChartSeriesBaseDiagramItem {
		public new Series XRObject { get { return (Series)base.XRObject; } }
		internal override IList<ChartElement> CreateElements() {
			var points = ListAdapter<SeriesPoint>.FromObjectList(XRObject.Points);
			return ListAdapter<ChartElement>.FromTwoLists<ChartElement, SeriesPoint>(base.CreateElements(), points);
		}
	}
}
