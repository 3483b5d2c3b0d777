/*
 * Chart element item that holds child chart elements as diagram items. On initialization it builds
 * the model list, wraps it in an observable collection of diagram items made by the chart's
 * factory, and binds that collection to Items. Its controller saves the child index map before a
 * delete and restores it when the item is found again. When it stores an item for recreation, it
 * clones the chart object and restores the index map on the new item.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	using System;
	using System.Windows;
	using System.Collections.Generic;
	using System.Windows.Controls;
	using System.Collections.ObjectModel;
	using System.Linq;
	
	using DevExpress.Utils;
	using DevExpress.Diagram.Core;
	using DevExpress.Printing.Exports;
	using DevExpress.Diagram.Core.Native;
	using DevExpress.XtraGauges.Core.Model;
	using DevExpress.XtraGauges.Core.Base;
	using DevExpress.XtraPrinting.Export;
	using DevExpress.XtraCharts;
	using DevExpress.XtraCharts.Native;
	using DevExpress.Xpf.Diagram;
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
	using DevExpress.Xpf.Reports.UserDesigner.Native;
	using DevExpress.Mvvm.Native;

	public abstract class XRChartElementDiagramContainer : XRChartElementDiagramItem, IMappedContainer {
		/// <summary>
		/// InnerElements is null until InitializeCore runs, and until then MappedList is also null.
		/// </summary>
		internal IList<ChartElement> InnerElements;
		readonly DiagramItemCollection items;
		public XRChartElementDiagramContainer() {
			items = CreateDiagramItemCollection();
		}
		public DiagramItemCollection Items { get { return items; } }
		public ObservableCollection<XRChartElementDiagramItem> Elements { get; private set; }
		protected internal override IList<DiagramItem> NestedItems { get { return items; } }
		ICollectionWithStorage IMappedContainer.Collection { get { return (ICollectionWithStorage)Elements; } }
		/// <summary>
		/// The as cast returns null when the list does not implement IMappedList.
		/// </summary>
		IMappedList IMappedContainer.MappedList { get { return InnerElements as IMappedList; } }
		protected override void InitializeCore() {
			base.InitializeCore();
			InnerElements = CreateElements();
			// Elements needs InnerElements already built, and the items it holds come from the
			// chart's factory.
			Elements = XRObjectModelCollection<XRChartElementDiagramItem>.Create(InnerElements, Chart.Factory);
			BindDiagramItems(Elements, Items, false, false);
		}
		/// <summary>
		/// The base container has no children; subclasses return their own element lists.
		/// </summary>
		internal virtual IList<ChartElement> CreateElements() {
			return Enumerable.Empty<ChartElement>().ToList();
		}
		protected override XRDiagramItemControllerBase CreateXRItemController() {
			return new XRChartElementDiagramContainerController(this);
		}
		protected class XRChartElementDiagramContainerController : XRChartElementDiagramItemController {
			public XRChartElementDiagramContainerController(XRChartElementDiagramContainer item) : base(item) { }
			public new XRChartElementDiagramContainer Item { get { return (XRChartElementDiagramContainer)base.Item; } }
			internal override void BeforeDelete(DevExpress.Utils.ITransaction transaction) {
				base.BeforeDelete(transaction);
				// The first delegate saves the item's index map; the second finds the item again
				// through the finder, restores the map and returns the finder.
				transaction.Execute(Item.GetFinder(), x =>
						new {
							ItemFinder = x,
							Map = DiagramItemIndicesHelper.Store(x.FindItem())
						},
						x => {
							DiagramItemIndicesHelper.Restore(x.ItemFinder.FindItem(), x.Map);
							return x.ItemFinder;
						});
			}
			internal override Func<IDiagramItem> StoreAsSerializable() {
				var chartFinder = Item.Chart.GetFinder();
				// The clone is taken now, so later edits to the live object do not change what
				// gets recreated.
				var storedObject = (ChartElement)Item.XRObject.Clone();
				var indexMap = DiagramItemIndicesHelper.Store(Item);
				return () => {
					var chartItem = ((XRChartDiagramItem)chartFinder.FindItem());
					var newItem = chartItem.ItemFactory(storedObject);
					DiagramItemIndicesHelper.Restore(newItem, indexMap);
					return newItem;
				};
			}
		}
	}
}
