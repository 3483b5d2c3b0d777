/*
 * Sets a series' Visible flag while keeping the chart's diagram items in step. First it removes
 * the items of the auto-created series. It then sets the flag inside BeginInit/EndInit, adding or
 * removing the nested chart-diagram item when the change shows the first visible series or hides
 * the last one. Afterwards it swaps that nested item if the chart's Diagram object changed,
 * re-adds the auto-created series items, and releases and resets the element collection.
 */
using System.Linq;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using static DevExpress.Diagram.Core.Native.ProxyPropertyDescriptor;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	class SeriesBaseVisiblePropertyDescriptor : ProxyPropertyDescriptorCore<ChartSeriesBaseDiagramItem>{
		public SeriesBaseVisiblePropertyDescriptor() : base(DevExpress.Mvvm.Native.ExpressionHelper.GetProperty((DevExpress.XtraCharts.SeriesBase x) => x.Visible), x => x.XRObject) { }
		public override void SetValue(object component, object value) {
			var diagramItem = (ChartSeriesBaseDiagramItem) component;
			var seriesBase = (DevExpress.XtraCharts.SeriesBase)GetRealComponent(component);
			var isVisible = (bool)value;
			// An unchanged value returns here, before any collection is blocked.
			if (seriesBase.Visible == isVisible) return;
			var diagram = diagramItem.Chart;
			// Captured before the change so the diagram object can be compared with the one
			// present afterwards.
			var xrDiagram = diagram.XRObject.Diagram;
			var seriesItem = (ICollectionWithStorage)diagram.Elements;
			// Taken before the change so the items removed are those of the old auto-created
			// series; the current ones are added back at the end.
			var seriesesToRemove = diagram.XRObject.Series.Cast<XtraCharts.Series>().Where(x => x.IsAutoCreated).ToList();
			// Blocking the series collection and muting notifications lets items be removed and
			// re-added without intermediate updates; both are released at the end.
			diagram.SeriesCollection.IsBlocked = true;
			seriesItem.AllowNotifications = false;
			foreach (var series in seriesesToRemove) 
				diagram.Items.Remove(diagram.ItemFactory(series));
			if(isVisible) {
				diagram.XRObject.BeginInit();
				base.SetValue(component, value);
				diagram.XRObject.EndInit();
				// After showing, the diagram item is added in two cases: when no series is
				// auto-created and this is now the only visible non-auto-created series, or when
				// every visible series is auto-created and this series is the template. Example:
				// two hidden series; showing one makes the count 1, so the item is added.
				if((!diagram.XRObject.Series.Cast<XtraCharts.Series>().Any(x => x.IsAutoCreated) &&
				   diagram.XRObject.Series.Cast<XtraCharts.Series>().Count(x => x.Visible && !x.IsAutoCreated) == 1 && seriesBase.Visible) ||
				   (diagram.XRObject.Series.Cast<XtraCharts.Series>().Where(x => x.Visible).All(x => x.IsAutoCreated) && diagram.XRObject.SeriesTemplate == seriesBase)) {
					var diagramForAdd = diagram.XRObject.Diagram;
					diagram.DiagramFreezer.Freeze();
					diagram.NestedItems.Add(diagram.ItemFactory(diagramForAdd));
				}
			}
			else {
				// Checked before the flag changes: the diagram item is removed while this series
				// is still the only visible one with no auto-created series, or is the template
				// while only auto-created series are visible.
				if((!diagram.XRObject.Series.Cast<XtraCharts.Series>().Any(x => x.IsAutoCreated) &&
					diagram.XRObject.Series.Cast<XtraCharts.Series>().Count(x => x.Visible) == 1 && seriesBase.Visible) ||
					(diagram.XRObject.Series.Cast<XtraCharts.Series>().Where(x => x.Visible).All(x => x.IsAutoCreated) && diagram.XRObject.SeriesTemplate == seriesBase)) {
					var diagramForRemove = diagram.XRObject.Diagram;
					diagram.NestedItems.Remove(diagram.ItemFactory(diagramForRemove));
					diagram.DiagramFreezer.Unfreeze();
				}
				diagram.XRObject.BeginInit();
				base.SetValue(component,value);
				diagram.XRObject.EndInit();
			}
			var xrDiagram1 = diagram.XRObject.Diagram;
			// If the chart now holds a different, non-null Diagram object, its item replaces the
			// old one at the same index so the position is kept.
			if(!ReferenceEquals(xrDiagram, null) && !ReferenceEquals(xrDiagram1, null) && !ReferenceEquals(xrDiagram, xrDiagram1)) {
				int indexInDiagram = diagram.ItemFactory(xrDiagram).GetIndexInOwnerCollection();
				diagram.NestedItems.RemoveAt(indexInDiagram);
				diagram.NestedItems.Insert(indexInDiagram,diagram.ItemFactory(xrDiagram1));
			}
			// Items for the auto-created series present after the change are added in series
			// order.
			for(int i = 0; i < diagram.XRObject.Series.Count; i++) {
				var series = diagram.XRObject.Series[i];
				if(series.IsAutoCreated) {
					diagram.Items.Add(diagram.ItemFactory(series));
				}
			}
			diagram.SeriesCollection.IsBlocked = false;
			seriesItem.AllowNotifications = true;
			// Reset after notifications are re-enabled so listeners see the final collection once.
			seriesItem.Reset();
		}
	}
}
