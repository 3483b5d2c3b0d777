/*
 * Edits a chart's series list in the report designer. The chart owner is found from the collection
 * owner and cached. Adding a series first asks a dialog for the view type. The chart's Diagram
 * entry is added, removed or rebuilt in the same collection as the visible series change.
 * Selecting a series fills Points with that series' point entries. New points go into a per-series
 * editing session kept in seriesToPointCollectionMap, and each session is committed or rolled back
 * right after the base editor does the same.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using DevExpress.Charts.Native;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Utils.Extensions;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Xpf.Reports.UserDesigner.Editors.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	public class SeriesCollectionUITypeEditor : DiagramItemCollectionUITypeEditor<ChartSeriesDiagramItem> {
		/// <summary>
		/// Set once by the static constructor's registration; DoWithSeriesViewTypeEditor passes its
		/// callback through it to reach the dialog service built from SeriesViewTypeEditorTemplate.
		/// </summary>
		static readonly Action<SeriesCollectionUITypeEditor, Action<IDialogService>> seriesViewTypeEditorAccessor;
		public static readonly DependencyProperty SeriesViewTypeEditorTemplateProperty;
		public static readonly DependencyProperty PointsProperty;
		static readonly DependencyPropertyKey PointsPropertyKey;
		static SeriesCollectionUITypeEditor() {
			DependencyPropertyRegistrator<SeriesCollectionUITypeEditor>.New()
				.RegisterServiceTemplateProperty<SeriesCollectionUITypeEditor, IDialogService>(d => d.SeriesViewTypeEditorTemplate, out SeriesViewTypeEditorTemplateProperty, out seriesViewTypeEditorAccessor)
				.RegisterReadOnly(d => d.Points, out PointsPropertyKey, out PointsProperty, default(ObservableCollection<SelectionModel<DiagramItem>>))
				.OverrideDefaultStyleKey();
		}
		/// <summary>
		/// Keys are series selection models. A series gets an entry only when AddPoint first runs
		/// for it, and nothing in this class removes entries.
		/// </summary>
		readonly Dictionary<IMultiModel, DiagramCollectionEditor<IList<DiagramItem>, DiagramItem>> seriesToPointCollectionMap = new Dictionary<IMultiModel, DiagramCollectionEditor<IList<DiagramItem>, DiagramItem>>();
		XRChartDiagramItem xrChartDiagramItem;
		readonly ICommand copySeriesCommand;
		readonly ICommand addPointCommand;
		public SeriesCollectionUITypeEditor() {
			copySeriesCommand = DelegateCommandFactory.Create(CopySeries, () => SelectedItem != null);
			addPointCommand = DelegateCommandFactory.Create(AddPoint, CanAddPoint);
		}
		/// <summary>
		/// Resolved on first use and then reused from the cached field.
		/// </summary>
		XRChartDiagramItem XRChartDiagramItem {
			get { return xrChartDiagramItem ?? (xrChartDiagramItem = GetOwnerByType<XRChartDiagramItem>(controller.GetCollectionOwner())); }
		}
		public ICommand CopySeriesCommand {
			get { return copySeriesCommand; }
		}
		public ICommand AddPointCommand {
			get { return addPointCommand; }
		}
		public ObservableCollection<SelectionModel<DiagramItem>> Points {
			get { return (ObservableCollection<SelectionModel<DiagramItem>>)GetValue(PointsProperty); }
			private set { SetValue(PointsPropertyKey, value); }
		}
		protected void DoWithSeriesViewTypeEditor(Action<DevExpress.Mvvm.IDialogService> action) {
			seriesViewTypeEditorAccessor(this, action);
		}
		public DataTemplate SeriesViewTypeEditorTemplate {
			get { return (DataTemplate)GetValue(SeriesViewTypeEditorTemplateProperty); }
			set { SetValue(SeriesViewTypeEditorTemplateProperty, value); }
		}
		public override Predicate<IMultiModel> IsEditorItem {
			// Only series items that were not auto-created count as editor items; the Diagram
			// entry and any other item type yield false.
			get { return item => SelectionModelHelper<IDiagramItem, DiagramItem>.GetUnderlyingItem(item) is ChartSeriesDiagramItem x ? !x.XRObject.IsAutoCreated : false;  }
		}
		protected override void MoveItems(bool moveDown) {
			// For each selected editor item, this takes it out, builds a fresh diagram item from
			// the same series object and inserts it at the next editor position. It then rebuilds
			// the Diagram entry and reselects the moved item. It throws rather than insert an item
			// for a disposed series.
			controller.DoWithEditorItems((int firstIndex) => {
				var editableCollection = (EditCollectionHelper.StandaloneCollectionModel<IDiagramItem, IList<DiagramItem>, DiagramItem>)EditableCollectionModel;
				var index = controller.GeNextEditorItemIndex(firstIndex, moveDown);
				var newI = index;
				var item = (XRChartElementDiagramItem)editableCollection.RemoveAt(firstIndex);
				var newItem = (ChartSeriesDiagramItem)XRChartDiagramItem.ItemFactory(item.XRObject);
				if(newItem.XRObject.IsDisposed)
					throw new InvalidOperationException();
				editableCollection.Insert(index, newItem);
				UpdateDiagram();
				SetSelected(editableCollection.ElementAt(newI));
			}, x => ItemIsSelected(x), false, true);
		}
		protected override void AddItem(object item) {
			// result starts as None, so unless the dialog callback runs and returns OK, no series
			// is added.
			var result = MessageResult.None;
			var viewModel = new SeriesViewTypeViewModel(SeriesViewFactory.DefaultViewType);
			DoWithSeriesViewTypeEditor(dialog => {
				result = dialog.ShowDialog(MessageButton.OKCancel, "Choose Series View", viewModel);
			});
			if(result != MessageResult.OK)
				return;
			var series = new Series(GetDisplayPropertyName("Series "), viewModel.ViewType);
			base.AddItem(XRChartDiagramItem.ItemFactory(series));
			// The Diagram entry is added when the chart reports exactly one visible series and the
			// new series is visible, so the first visible series brings the Diagram into the
			// collection.
			if(XRChartDiagramItem.XRObject.Series.Count(x => x.Visible) == 1 && series.Visible)
				controller.Add(XRChartDiagramItem.ItemFactory(XRChartDiagramItem.XRObject.Diagram));
		}
		protected override void RemoveItem() {
			var series = ((ChartSeriesDiagramItem)SelectedItem.GetUnderlyingItem()).XRObject;
			// Mirrors AddItem: removing the only visible series also removes the Diagram entry,
			// before the series itself goes.
			if(XRChartDiagramItem.XRObject.Series.Count(x => x.Visible) == 1 && series.Visible)
				RemoveDiagram();
			base.RemoveItem();
			// After removal, if the Diagram entry no longer wraps the chart's current Diagram
			// object, it is rebuilt so the collection shows the current one.
			var diagramItem = XRChartDiagramItem.Items.Cast<XRChartElementDiagramItem>().FirstOrDefault(x => x.XRObject is DevExpress.XtraCharts.Diagram);
			if(diagramItem != null && XRChartDiagramItem.XRObject.Diagram != diagramItem.XRObject)
				UpdateDiagram();
		}
		public override object CreateItem() {
			// Series are built in AddItem from the chosen view type, so this creation path is not
			// supported.
			throw new NotSupportedException();
		}
		protected override void OnSelectedItemChanged() {
			base.OnSelectedItemChanged();
			// A new collection replaces the old one on each selection change instead of being
			// cleared; with no selection it stays empty, and only entries wrapping SeriesPoint
			// objects are kept.
			Points = new ObservableCollection<SelectionModel<DiagramItem>>();
			if(SelectedItem != null) {
				foreach(SelectionModel<DiagramItem> point in GetPointsCollectionModel(SelectedItem)) {
					if(point.GetUnderlyingItem().XRObject is SeriesPoint)
						Points.Add(point);
				}
			}
		}
		internal override void BeforeCommitAction() {
			base.BeforeCommitAction();
			// Each points session started by AddPoint is committed after the series collection's
			// own commit step.
			foreach(var item in seriesToPointCollectionMap.Values)
				item.Commit();
		}
		internal override void BeforeRollBackAction() {
			base.BeforeRollBackAction();
			foreach(var item in seriesToPointCollectionMap.Values)
				item.Rollback();
		}
		void CopySeries() {
			var series = SelectionModelHelper<IDiagramItem, DiagramItem>.GetUnderlyingItem(SelectedItem).GetXRObject<Series>();
			var clone = (Series)series.Clone();
			// The clone gets a fresh display name instead of the copied one, and the last editor
			// item is then selected as the copy.
			clone.Name = GetDisplayPropertyName("Series ");
			controller.Add(XRChartDiagramItem.ItemFactory(clone));
			SetSelected(controller.GetCollectionEditorItems().Last());
		}
		bool CanAddPoint() {
			if(SelectedItem == null)
				return false;
			var series = SelectionModelHelper<IDiagramItem, DiagramItem>.GetUnderlyingItem(SelectedItem).GetXRObject<Series>();
			// The command is enabled only when the selected series' point list, seen as
			// IBindingList, allows new items; no selection means disabled.
			IBindingList list = series.Points;
			return list.AllowNew;
		}
		void AddPoint() {
			var collection = GetPointsCollectionModel(SelectedItem);
			var provider = (PropertiesProvider<IDiagramItem, IList<DiagramItem>>)((IMultiModel)collection).PropertiesProvider;
			((SelectionModel<DiagramItem>)SelectedItem).GetPropertyValueCore<Series, SeriesPointCollection>(x => x.Points);
			var series = SelectionModelHelper<IDiagramItem, DiagramItem>.GetUnderlyingItem(SelectedItem).GetXRObject<Series>();
			IBindingList list = series.Points;
			// AddNew makes the point through the series' own list, and removing the last element
			// takes it straight back out. The point then enters the series through the editing
			// session below, so Commit or Rollback settles whether it stays.
			var newItem = (SeriesPoint)list.AddNew();
			list.RemoveAt(list.Count - 1);
			var seriesPointDiagramItem = ((XRChartElementDiagramItem)SelectedItem.GetUnderlyingItem()).Chart.ItemFactory(newItem);
			// Wraps the point item in a multi-model that shares the series provider's main
			// component and components, with a context retyped to the point item, so it can sit in
			// Points.
			var model = MultiPropertyHelper.CreateMultimodel(provider.MainComponent, provider.Components, provider.Context.ChangeType(x => seriesPointDiagramItem));
			// The first point added to a series starts that series' editing session; later points
			// reuse it.
			var editableCollectionModel = seriesToPointCollectionMap.GetOrAdd(SelectedItem, () => DiagramCollectionEditorHelper.BeginEdit(collection));
			editableCollectionModel.Model.Add(seriesPointDiagramItem);
			Points.Add((SelectionModel<DiagramItem>)model);
		}
		CollectionModel<IDiagramItem, IList<DiagramItem>, DiagramItem> GetPointsCollectionModel(IMultiModel series) {
			return (CollectionModel<IDiagramItem, IList<DiagramItem>, DiagramItem>)((SelectionModel<DiagramItem>)series).GetPropertyValueCore<Series, SeriesPointCollection>(x => x.Points);
		}
		void RemoveDiagram() {
			var editableCollection = (IList<IMultiModel>)EditableCollectionModel;
			// Scans from the end and removes only the last Diagram entry found; with none, nothing
			// happens.
			for(int i = editableCollection.Count - 1; i >= 0; i--) {
				if(editableCollection[i].GetUnderlyingItem().XRObject is DevExpress.XtraCharts.Diagram) {
					controller.RemoveAt(i);
					return;
				}
			}
		}
		void UpdateDiagram() {
			var editableCollection = (IList<IMultiModel>)EditableCollectionModel;
			// Same scan, but the found entry is replaced at the same index by one built from the
			// chart's current Diagram, so its position is kept.
			for(int i = editableCollection.Count - 1; i >= 0; i--) {
				if(editableCollection[i].GetUnderlyingItem().XRObject is DevExpress.XtraCharts.Diagram) {
					controller.RemoveAt(i);
					controller.Insert(i, XRChartDiagramItem.ItemFactory(XRChartDiagramItem.XRObject.Diagram));
					return;
				}
			}
		}
	}
}
