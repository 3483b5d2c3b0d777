/*
 * Builds the tree node that lists a chart's series under the chart node, with one child node per
 * series except that all auto-created series share a single ChartAutoCreatedSeriesNode. Adding a
 * series runs an editing session on the designer's editable series collection: the chart item is
 * selected, the series is named and wrapped as a diagram item, and the edit is committed before
 * the new item is selected. Index coercion and node lookup both send auto-created series to that
 * shared child.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native.EditingManipulators;
using DevExpress.XtraCharts;
using DevExpress.Xpf.Reports.UserDesigner;
using DevExpress.XtraReports.UI;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.XtraCharts.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExplorer.Extensions;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	[POCOViewModel]
	public class ChartSeriesCollectionNode : ChartCollectionNode<Series> {
		public static ChartSeriesCollectionNode Create(ChartNode parent) {
			return ViewModelSource.Create<ChartSeriesCollectionNode>(() => new ChartSeriesCollectionNode(parent));
		}
		protected ChartSeriesCollectionNode(ChartNode parent)
			: base(parent, parent.Component.Series) {
		}
		public override string Header {
			get {
				// The count is read from the series collection itself, so auto-created series that
				// share one child node are each still counted.
				return string.Format("{0} ({1})", ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_Tree_SeriesCollection), ((SeriesCollection)Component).Count);
			}
		}
		public override ImageSource Icon {
			get {
				return ReportDesignerImageLoader.GetImageSource("ChartDesigner/SeriesCollection");
			}
		}
		public override bool UseDefaultAddAction {
			get {
				return false;
			}
		}
		public override void Add(object item) {
			// The chart item is selected first because GetEditableCollectionCore reads the series
			// property through the designer's selection model.
			XRDiagram.SelectItem(ChartDiagramItem);
			object editable = GetEditableCollection();
			var collection = (DevExpress.Diagram.Core.CollectionModel<DevExpress.Diagram.Core.IDiagramItem, IList<DevExpress.Xpf.Diagram.DiagramItem>, DevExpress.Xpf.Diagram.DiagramItem>)editable;
			var editor = collection.BeginEdit();
			// A null item yields a new series with an empty name and the default view type. A
			// non-null item that is not a Series makes the cast throw. In either case GenerateName
			// then replaces the name.
			var newSeries = (Series)item ?? CreateCollectionItem();
			GenerateName(newSeries);
			var newDiagramItem = ChartDiagramItem.ItemFactory(newSeries);
			editor.Model.Add(newDiagramItem);

			// If the chart holds exactly one visible series at this point, a diagram item for the
			// chart's Diagram is added in the same edit. With zero visible series, or two or more,
			// it is not added.
			if(ChartDiagramItem.XRObject.Series.Count(x => x.Visible) == 1) {
				editor.Model.Add(ChartDiagramItem.ItemFactory(ChartDiagramItem.XRObject.Diagram));
			}
			// Commit applies both additions as a single edit, and the new item is selected only
			// after that.
			editor.Commit();
			XRDiagram.SelectItem(newDiagramItem);
		}
		protected override void InitializeChildren() {
			var seriesCollection = (SeriesCollection)Component;
			foreach(Series series in seriesCollection) {
				// Only the first auto-created series gets a node, because CreateNode returns the
				// one shared ChartAutoCreatedSeriesNode for each of them and later ones are
				// skipped.
				if(series.IsAutoCreated) {
					if(Children.Any(x => x is ChartAutoCreatedSeriesNode)) {
						continue;
					}
				}
				AddChild(CreateNode(series));
			}
		}
		protected override void GenerateName(Series item) {
			item.Name = ((SeriesCollection)Component).GenerateName();
		}
		protected override Series CreateCollectionItem() {
			return new Series(string.Empty, SeriesViewFactory.DefaultViewType);
		}
		protected override ChartElementNodeBase CreateNode(Series component) {
			if(component.IsAutoCreated) {
				return ChartAutoCreatedSeriesNode.Create(this);
			}
			return ChartSeriesNode.Create(this, component);
		}
		protected override object GetEditableCollectionCore() {
			return XRDiagram.SelectionModel.GetPropertyValueCore<XRChart, SeriesCollection>(x => x.Series);
		}
		internal override int CoerceIndex(object component, int index) {
			// Once the shared auto-created node exists, every requested index becomes the last
			// child position, whatever the component.
			if(Children.Any(x => x is ChartAutoCreatedSeriesNode)) {
				return Children.Count - 1;
			}
			return base.CoerceIndex(component, index);
		}
		internal override ChartElementNodeBase FindNodeByComponent(object component) {
			ChartElementNodeBase childNode = null;
			// An auto-created series maps to the shared node. If that node is absent, or the
			// component is anything else, the base lookup decides.
			if(component is Series && ((Series)component).IsAutoCreated) {
				childNode = Children.FirstOrDefault(x => x is ChartAutoCreatedSeriesNode);
			}
			return childNode ?? (base.FindNodeByComponent(component));
		}
	}
}
