/*
 * Lists the points of the series behind the selected chart node in a grid and turns grid edits
 * into undoable changes on that series. Selecting a node clears Points and sets Series, and the
 * Series change handler copies that series' points into Points. The grid found in the template
 * raises new-row, cell-change and unbound-column events that are handled here. Each edit runs in
 * the diagram's UndoManager as a transaction made of a state object and a pair of forward and
 * backward functions. Each of these functions finds the series again through finders, applies the
 * change and refills Points from the series.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.POCO;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
using DevExpress.XtraCharts;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Reports.UserDesigner.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	public class SeriesPointsEditor : System.Windows.Controls.Control {
		public static readonly DependencyProperty SelectedNodeProperty;
		public static readonly DependencyProperty PointsProperty;
		static readonly DependencyPropertyKey PointsPropertyKey;
		public static readonly DependencyProperty SeriesProperty;
		static readonly DependencyPropertyKey SeriesPropertyKey;
		/// <summary>
		/// SelectedNode is the only writable property and drives the others; Points and Series are
		/// registered read-only, so only this control's private setters change them.
		/// </summary>
		static SeriesPointsEditor() {
			DependencyPropertyRegistrator<SeriesPointsEditor>.New()
				.Register(d => d.SelectedNode, out SelectedNodeProperty, (ChartElementNodeBase)null, d => d.OnSelectedNodeChanged())
				.RegisterReadOnly(d => d.Points, out PointsPropertyKey, out PointsProperty)
				.RegisterReadOnly(d => d.Series, out SeriesPropertyKey, out SeriesProperty, null, d => d.OnSeriesChanged())
				.OverrideDefaultStyleKey();
		}
		public SeriesPointsEditor() {
			// Each instance gets its own collection, which the rest of the control clears and
			// refills but never replaces.
			Points = new ObservableCollection<SeriesPoint>();
		}
		public ChartElementNodeBase SelectedNode {
			get { return (ChartElementNodeBase)GetValue(SelectedNodeProperty); }
			set { SetValue(SelectedNodeProperty, value); }
		}
		void OnSelectedNodeChanged() {
			Points.Clear();
			// A node that is not a SeriesPointsNode leaves Series null, so Points stays empty.
			Series = (SelectedNode as SeriesPointsNode).With(x => x.Component.Owner);
		}
		public ObservableCollection<SeriesPoint> Points {
			get { return (ObservableCollection<SeriesPoint>)GetValue(PointsProperty); }
			private set { SetValue(PointsPropertyKey, value); }
		}
		public Series Series {
			get { return (Series)GetValue(SeriesProperty); }
			private set { SetValue(SeriesPropertyKey, value); }
		}
		void OnSeriesChanged() {
			// With no series there is nothing to load, and Points has already been cleared by the
			// node change.
			if (Series == null) {
				return;
			}
			UpdatePoints(Series.Points);
		}
		public override void OnApplyTemplate() {
			base.OnApplyTemplate();
			// The casts throw if the template has no PART_GridControl or if its view is not a
			// TableView.
			GridControl gridControl = (GridControl)GetTemplateChild("PART_GridControl");
			var tableView = (TableView)gridControl.View;
			tableView.RowUpdated += OnRowUpdated;
			tableView.CellValueChanged += OnCellValueChanged;
			gridControl.CustomUnboundColumnData += OnCustomUnboundColumnData;
		}
		/// <summary>
		/// AddItem consumes this state and returns a RemoveItemState for the same index, and
		/// RemoveItem returns an AddItemState, so each state's function undoes the other's.
		/// </summary>
		class AddItemState<T> {
			internal readonly Func<T> Item;
			/// <summary>
			/// The series item is looked up through this finder every time a step runs, not held
			/// directly, so undo and redo act on whatever item the finder resolves at that moment.
			/// </summary>
			internal readonly DiagramItemFinder Owner;
			internal readonly int Index;
			public AddItemState(Func<T> item, DiagramItemFinder owner, int index) {
				Item = item;
				Owner = owner;
				Index = index;
			}
		}
		class RemoveItemState<T> {
			internal readonly DiagramItemFinder Owner;
			internal readonly int Index;
			public RemoveItemState(DiagramItemFinder owner, int index) {
				Owner = owner;
				Index = index;
			}
		}
		/// <summary>
		/// The SetPoint methods return a copy of their state with OldValue and NewValue swapped, so
		/// one method serves as both the forward and the backward step.
		/// </summary>
		class SetPointValueStateCore {
			readonly DiagramItemFinder seriesFinder;
			readonly IItemFinder<DevExpress.XtraCharts.SeriesPoint> seriesPointFinder;
			readonly object oldValue;
			readonly object newValue;
			public SetPointValueStateCore(DiagramItemFinder seriesFinder, IItemFinder<DevExpress.XtraCharts.SeriesPoint> seriesPointFinder, object oldValue, object newValue) {
				this.seriesFinder = seriesFinder;
				this.seriesPointFinder = seriesPointFinder;
				this.oldValue = oldValue;
				this.newValue = newValue;
			}
			public DiagramItemFinder SeriesFinder { get { return seriesFinder; } }
			public IItemFinder<DevExpress.XtraCharts.SeriesPoint> SeriesPointFinder { get { return seriesPointFinder; } }
			public object OldValue { get { return oldValue; } }
			public object NewValue { get { return newValue; } }
		}
		class SetPointValueState : SetPointValueStateCore {
			readonly string propertyName;
			public SetPointValueState(DiagramItemFinder seriesFinder, IItemFinder<DevExpress.XtraCharts.SeriesPoint> seriesPointFinder, string propertyName, object oldValue, object newValue) : base(seriesFinder, seriesPointFinder, oldValue, newValue) {
				this.propertyName = propertyName;
			}
			public string PropertyName { get { return propertyName; } }
		}
		class SetPointDynamicValueState : SetPointValueStateCore {
			readonly int valueIndex;
			public SetPointDynamicValueState(DiagramItemFinder seriesFinder, IItemFinder<DevExpress.XtraCharts.SeriesPoint> seriesPointFinder, int valueIndex, object oldValue, object newValue) : base(seriesFinder, seriesPointFinder, oldValue, newValue) {
				this.valueIndex = valueIndex;
			}
			public int ValueIndex { get { return valueIndex; } }
		}
		IPointValuesAccessor CreatePointValuesAccessor(DevExpress.XtraCharts.SeriesPoint point, ScaleType scaleType) {
			// A DateTime value scale gets the date-time accessor; every other scale type falls
			// back to the numeric accessor.
			if(scaleType == ScaleType.DateTime) {
				return new DateTimePointValuesAccessor(point);
			}
			return new NumericPointValuesAccessor(point);
		}
		void UpdatePoints(SeriesPointCollection points) {
			// Points is rebuilt from scratch so that the grid rows follow the series order after
			// inserts and removals; it holds the series' own point objects, not copies.
			Points.Clear();
			foreach(DevExpress.XtraCharts.SeriesPoint point in points) {
				Points.Add(point);
			}
		}
		RemoveItemState<DevExpress.XtraCharts.SeriesPoint> AddItem(AddItemState<DevExpress.XtraCharts.SeriesPoint> state) {
			// For example, appending to a series of three points inserts at index 3 and returns a
			// RemoveItemState for index 3, which undo then removes.
			DevExpress.XtraCharts.SeriesPoint point = state.Item();
			ChartDesignerSeriesDiagramItem seriesItem = (ChartDesignerSeriesDiagramItem)state.Owner.FindItem();
			seriesItem.XRObject.Points.Insert(state.Index, point);
			UpdatePoints(seriesItem.XRObject.Points);
			return new RemoveItemState<DevExpress.XtraCharts.SeriesPoint>(state.Owner, state.Index);
		}
		AddItemState<DevExpress.XtraCharts.SeriesPoint> RemoveItem(RemoveItemState<DevExpress.XtraCharts.SeriesPoint> state) {
			ChartDesignerSeriesDiagramItem seriesItem = (ChartDesignerSeriesDiagramItem)state.Owner.FindItem();
			// The point is cloned before RemoveAt, and the returned state's factory hands back
			// that clone at the same index, so undoing the removal puts an equal point back in its
			// old slot.
			DevExpress.XtraCharts.SeriesPoint point = (DevExpress.XtraCharts.SeriesPoint)seriesItem.XRObject.Points[state.Index].Clone();
			seriesItem.XRObject.Points.RemoveAt(state.Index);
			UpdatePoints(seriesItem.XRObject.Points);
			return new AddItemState<DevExpress.XtraCharts.SeriesPoint>(() => point, state.Owner, state.Index);
		}
		SetPointDynamicValueState SetPointDynamicValue(SetPointDynamicValueState state) {
			DevExpress.XtraCharts.SeriesPoint point = state.SeriesPointFinder.FindItem();
			DevExpress.XtraCharts.Series series = (DevExpress.XtraCharts.Series)((XRChartElementDiagramItem)state.SeriesFinder.FindItem()).XRObject;
			// A null or empty-string value marks the whole point empty instead of writing a value
			// through the accessor.
			if(state.NewValue == null || state.NewValue.Equals(string.Empty)) {
				point.IsEmpty = true;
			} else {
				IPointValuesAccessor valueAccessor = CreatePointValuesAccessor(point, series.ValueScaleType);
				valueAccessor[state.ValueIndex] = state.NewValue;
			}
			UpdatePoints(series.Points);
			// Old and new values are swapped so that running this returned state reverses the
			// change.
			return new SetPointDynamicValueState(state.SeriesFinder, state.SeriesPointFinder, state.ValueIndex, state.NewValue, state.OldValue);
		}
		SetPointValueState SetPointValue(SetPointValueState state) {
			// The SeriesPoint property named in the state is found through TypeDescriptor and set
			// through XRProxyPropertyDescriptor, with the point itself as the component.
			PropertyDescriptor pointPropertyDescriptor = XRProxyPropertyDescriptor.Create<DevExpress.XtraCharts.SeriesPoint>(TypeDescriptor.GetProperties(typeof(DevExpress.XtraCharts.SeriesPoint))[state.PropertyName], x => x);
			pointPropertyDescriptor.SetValue(state.SeriesPointFinder.FindItem(), state.NewValue);
			DevExpress.XtraCharts.Series series = (DevExpress.XtraCharts.Series)((XRChartElementDiagramItem)state.SeriesFinder.FindItem()).XRObject;
			UpdatePoints(series.Points);
			return new SetPointValueState(state.SeriesFinder, state.SeriesPointFinder, state.PropertyName, state.NewValue, state.OldValue);
		}
		void OnRowUpdated(object sender, RowEventArgs e) {
			// Only a row committed from the new-item row is handled here; edits to existing rows
			// reach OnCellValueChanged, which skips that row.
			if(e.RowHandle == GridControl.NewItemRowHandle) {
				var seriesDiagramItem = (ChartDesignerSeriesDiagramItem)SelectedNode.Parent.GetDiagramItem(null);
				DevExpress.Xpf.Diagram.DiagramControl diagram = seriesDiagramItem.GetDiagram();
				diagram.UndoManager.Execute(transaction => {
					// The committed row is taken as the last entry of Points, and a clone of it is
					// inserted at the end of the series, with an empty argument replaced by "0";
					// AddItem then rebuilds Points from the series.
					DevExpress.XtraCharts.SeriesPoint point = (DevExpress.XtraCharts.SeriesPoint)Points[Points.Count - 1].Clone();
					if(string.IsNullOrEmpty(point.Argument)) {
						point.Argument = "0";
					}
					transaction.Execute(
						new AddItemState<DevExpress.XtraCharts.SeriesPoint>(() => point, seriesDiagramItem.GetFinder(), seriesDiagramItem.XRObject.Points.Count),
						AddItem,
						RemoveItem);
					SelectedNode.RaisePropertiesChanged();
				}, true);
			}
		}
		void OnCellValueChanged(object sender, CellValueChangedEventArgs e) {
			if(e.RowHandle != GridControl.NewItemRowHandle) {
				var seriesDiagramItem = (ChartDesignerSeriesDiagramItem)SelectedNode.Parent.GetDiagramItem(null);
				DevExpress.XtraCharts.SeriesPoint seriesPoint = (DevExpress.XtraCharts.SeriesPoint)e.Row;
				DevExpress.Xpf.Diagram.DiagramControl diagram = seriesDiagramItem.GetDiagram();
				diagram.UndoManager.Execute(transaction => {
					// The finder records the point's current position in the series; editing the
					// third point gives SeriesPointFinder(series, 2), which later resolves to
					// whatever point sits at index 2.
					Func<DevExpress.XtraCharts.SeriesPoint, SeriesPointFinder> finder = x => new SeriesPointFinder(seriesDiagramItem.GetFinder(), seriesDiagramItem.XRObject.Points.IndexOf(x));
					string propertyName = e.Column.FieldName;
					// Unbound columns other than UnboundColor hold point values, and their Tag is
					// the value index; UnboundColor is written through the Color property, and any
					// other column uses its field name as the property name.
					if(e.Column.IsUnbound && propertyName != "UnboundColor") {
						int index = (int)e.Column.Tag;
						var state = new SetPointDynamicValueState(seriesDiagramItem.GetFinder(), finder(seriesPoint), index, e.OldValue, e.Value);
						transaction.Execute(state, SetPointDynamicValue, SetPointDynamicValue);
					} else {
						if(propertyName == "UnboundColor") {
							propertyName = "Color";
						}
						var state = new SetPointValueState(seriesDiagramItem.GetFinder(), finder(seriesPoint), propertyName, e.OldValue, e.Value);
						transaction.Execute(state, SetPointValue, SetPointValue);
					}
				}, true);
			}
		}
		/// <summary>
		/// Resolves a point by series finder and index each time FindItem runs; if points were
		/// inserted or removed before that index in the meantime, a different point is returned.
		/// </summary>
		sealed class SeriesPointFinder : IItemFinder<DevExpress.XtraCharts.SeriesPoint> {
			readonly DiagramItemFinder seriesFinder;
			readonly int seriesPointIndex;
			public SeriesPointFinder(DiagramItemFinder seriesFinder, int seriesPointIndex) {
				this.seriesFinder = seriesFinder;
				this.seriesPointIndex = seriesPointIndex;
			}
			DevExpress.XtraCharts.SeriesPoint IItemFinder<DevExpress.XtraCharts.SeriesPoint>.FindItem() {
				var seriesDiagramItem = (XRChartElementDiagramItem)seriesFinder.FindItem();
				DevExpress.XtraCharts.Series series = (DevExpress.XtraCharts.Series)seriesDiagramItem.XRObject;
				return series.Points[seriesPointIndex];
			}
		}
		/// <summary>
		/// Supplies and stores the values shown in unbound columns, reading the point of the row
		/// from the grid by its list index.
		/// </summary>
		void OnCustomUnboundColumnData(object sender, GridColumnDataEventArgs e) {
			GridControl gridControl = (GridControl)sender;
			DevExpress.XtraCharts.SeriesPoint point = (DevExpress.XtraCharts.SeriesPoint)gridControl.GetRowByListIndex(e.ListSourceRowIndex);
			if(e.Column.FieldName == "UnboundColor") {
				if(e.IsGetData) {
					System.Drawing.Color color = point.Color;
					// Colors are converted between System.Drawing and WPF channel by channel,
					// alpha included, in both directions.
					e.Value = System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B);
				} else if(e.IsSetData) {
					var color = (System.Windows.Media.Color)e.Value;
					point.Color = System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B);
				}
				return;
			}
			// The value scale comes from the control's Series, so this path assumes a series is
			// selected.
			IPointValuesAccessor valueAccessor = CreatePointValuesAccessor(point, Series.ValueScaleType);
			int valueIndex = (int)e.Column.Tag;
			if(e.IsGetData) {
				// An empty point shows an empty string in every value column, whatever its stored
				// values are.
				e.Value = point.IsEmpty ? string.Empty : valueAccessor[valueIndex];
			} else if(e.IsSetData) {
				// Clearing a cell marks the point empty, matching how SetPointDynamicValue treats
				// null or empty input.
				if(e.Value == null || e.Value.Equals(string.Empty)) {
					point.IsEmpty = true;
				} else {
					valueAccessor[valueIndex] = e.Value;
				}
			}
		}
	}
}
