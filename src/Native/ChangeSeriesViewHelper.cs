/*
 * Switches a chart series to another view type as one undoable step. ChangeSeriesView builds the
 * new view and copies the old view's settings into it, then hands SetProperty to the transaction
 * as both the do and the undo action. Each SetProperty run swaps the series' view, diagram and
 * label items in the designer tree. It returns a state that holds the replaced view's item and the
 * stored item indices, so the next run reverses the swap.
 */
using System;
using System.Collections.Generic;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	static class ChangeSeriesViewHelper {
		sealed class SetPropertyState {
			public readonly DiagramItemFinder ComponentFinder;
			public readonly System.ComponentModel.PropertyDescriptor Property;
			public readonly IDictionary<DiagramItemFinderPath, IList<Int32>> Map;
			public readonly Func<DiagramItem> NewView;

			public SetPropertyState(DiagramItemFinder componentFinder, System.ComponentModel.PropertyDescriptor property, IDictionary<DiagramItemFinderPath, IList<Int32>> map, Func<DiagramItem> newView) {
				ComponentFinder = componentFinder;
				Property = property;
				Map = map;
				NewView = newView;
			}
		}
		/// <summary>
		/// Wraps the swap in BeginInit/EndInit on the chart. The new item takes the old item's
		/// index, for example removed at 2 and inserted at 2. With no old item, insertIndex stays
		/// at items.Count, so the new item is appended. With no new item, the old one is only
		/// removed.
		/// </summary>
		static void ReplaceItems(IList<DiagramItem> items, XRChartDiagramItem chartDiagramItem, ChartElement oldItem, ChartElement newItem) {
			var view = chartDiagramItem.XRObject;
			view.BeginInit();
			int insertIndex = items.Count;
			oldItem.Do(x => items.RemoveAt(insertIndex = chartDiagramItem.ItemFactory(x).GetIndexInOwnerCollection()));
			newItem.Do(x => items.Insert(insertIndex, chartDiagramItem.ItemFactory(x)));
			view.EndInit();
		}
		/// <summary>
		/// On the first run Map is null, so no indices are restored. The returned state carries the
		/// old view's item and the indices stored before the swap, so undo puts the old view back
		/// at its former positions.
		/// </summary>
		static SetPropertyState SetProperty(SetPropertyState state) {
			var chartSeriesBaseDiagramItem = (ChartSeriesBaseDiagramItem)state.ComponentFinder.FindItem();
			state.Property.GetValue(chartSeriesBaseDiagramItem);
			var chartDiagramItem = chartSeriesBaseDiagramItem.Chart;
			var chart = chartDiagramItem.XRObject;
			var series = chartSeriesBaseDiagramItem.XRObject;
			var oldView = series.View;
			var diagram = chart.Diagram;
			var label = series.Label;
			Func<DiagramItem> itemFactory = chartDiagramItem.ItemFactory(oldView).StoreValue();
			var storeIndex = DiagramItemIndicesHelper.Store(chartDiagramItem);

			var newView = state.NewView().GetXRObject<SeriesViewBase>();
			ReplaceItems(chartSeriesBaseDiagramItem.NestedItems, chartDiagramItem, oldView, newView);
			// The diagram item is replaced only if the chart's diagram differs from the one
			// captured before the view swap.
			if(diagram != chartDiagramItem.XRObject.Diagram)
				ReplaceItems(chartDiagramItem.NestedItems, chartDiagramItem, diagram, chart.Diagram);
			ReplaceItems(chartSeriesBaseDiagramItem.NestedItems, chartDiagramItem, label, series.Label);
			state.Property.SetValue(chartSeriesBaseDiagramItem, newView);
			state.Map.Do(map => DiagramItemIndicesHelper.Restore(chartDiagramItem, map));
			return new SetPropertyState(state.ComponentFinder, state.Property, storeIndex, itemFactory);
		}

		/// <summary>
		/// The same SetProperty serves for execute and undo; only the state passed in differs.
		/// </summary>
		public static void ChangeSeriesView(ITransaction transaction, ChartSeriesBaseDiagramItem chartSeriesBaseDiagramItem, System.ComponentModel.PropertyDescriptor property, ViewType viewType) {
			XRChartDiagramItem chartDiagramItem = chartSeriesBaseDiagramItem.Chart;
			chartDiagramItem.ItemFactory(chartSeriesBaseDiagramItem.XRObject.View);
			SeriesViewBase newView = SeriesViewFactory.CreateInstance(viewType);
			CommonUtils.CopySettings(newView, chartSeriesBaseDiagramItem.XRObject.View);
			Func<DiagramItem> itemFactory = chartDiagramItem.ItemFactory(newView).StoreValue();
			transaction.Execute(
				new SetPropertyState(chartSeriesBaseDiagramItem.GetFinder(), property, null, itemFactory),
				SetProperty,
				SetProperty);
		}
	}
}
