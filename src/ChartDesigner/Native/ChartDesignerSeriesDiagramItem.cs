/*
 * Deletable diagram item for a series in the chart designer. Its child element list joins the
 * series points with the label and view elements that the base class builds, so the points appear
 * as child items next to the label and view.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	using System.Collections.Generic;
	using DevExpress.Diagram.Core;
	using DevExpress.Mvvm.Native;
	using DevExpress.Mvvm.UI.Native;
	using DevExpress.Xpf.Diagram;
	using DevExpress.XtraCharts;
	using XtraCharts.Native;

	public class ChartDesignerSeriesDiagramItem : ChartDesignerSeriesBaseDiagramItem {
		static ChartDesignerSeriesDiagramItem() {
			// Chart element items default to CanDelete false, and a whole series is set back to
			// true here.
			DependencyPropertyRegistrator<ChartDesignerSeriesDiagramItem>
				.New()
				.OverrideMetadata(DiagramItem.CanDeleteProperty, true);
		}
		public new Series XRObject { get { return (Series)base.XRObject; } }
		internal override IList<ChartElement> CreateElements() {
			var innerElements = base.CreateElements();
			var points = ListAdapter<SeriesPoint>.FromObjectList(XRObject.Points);
			// The null third argument is passed as the base class passes it when it joins its own
			// label and view lists.
			innerElements = ListAdapter<ChartElement>.FromTwoLists<SeriesPoint, ChartElement>(points, innerElements, null);
			return innerElements;
		}
	}
}
