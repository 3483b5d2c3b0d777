/*
 * Grid behavior that shows the points of a series as read-only rows. It adds one column bound to
 * each point's argument, plus one unbound string column for each value dimension of the series
 * view. Columns are rebuilt on attach and whenever Series changes. The grid's
 * CustomUnboundColumnData event fills the unbound cells, reading the value index from the column
 * tag.
 */
using System;
using System.Windows;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Localization;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Mvvm.UI.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class ReadonlyPointsColumnFiller : Behavior<GridControl> {
		public static readonly DependencyProperty SeriesProperty;
		static ReadonlyPointsColumnFiller() {
			DependencyPropertyRegistrator<ReadonlyPointsColumnFiller>.New()
				.Register(d => d.Series, out SeriesProperty, null, d => d.OnSeriesChanged());
		}

		public Series Series {
			get { return (Series)GetValue(SeriesProperty); }
			set { SetValue(SeriesProperty, value); }
		}
		void OnSeriesChanged() {
			FillColumns();
		}
		protected override void OnAttached() {
			base.OnAttached();
			// SetCurrentValue turns editing off without replacing a binding or local value on the
			// view.
			AssociatedObject.View.SetCurrentValue(DataViewBase.AllowEditingProperty, false);
			AssociatedObject.CustomUnboundColumnData += OnCustomUnboundColumnData;
			FillColumns();
		}
		protected override void OnDetaching() {
			base.OnDetaching();
			AssociatedObject.CustomUnboundColumnData -= OnCustomUnboundColumnData;
		}
		static void OnCustomUnboundColumnData(object sender, GridColumnDataEventArgs e) {
			GridControl grid = (GridControl)sender;
			// Each row is cast to SeriesPoint, so the grid's source must hold series points.
			SeriesPoint seriesPoint = (SeriesPoint)grid.GetRowByListIndex(e.ListSourceRowIndex);
			if(e.IsGetData) {
				// Tag holds the dimension index set in FillColumns. For example, the third value
				// column has Tag 2 and shows GetValueString(2).
				int index = (int)e.Column.Tag;
				e.Value = seriesPoint.GetValueString(index);
			}
		}
		void FillColumns() {
			// Series can change before the behavior is attached, and in that case OnAttached
			// builds the columns.
			if(!IsAttached)
				return;
			// Columns are cleared first, so a null Series leaves the grid with no columns.
			AssociatedObject.Columns.Clear();
			if(Series == null)
				return;
			var columns = AssociatedObject.Columns;
			columns.Add(new GridColumn() {
				FieldName = DevExpress.Mvvm.Native.ExpressionHelper.GetPropertyName<SeriesPoint, string>(x => x.Argument),
				Header = ChartLocalizer.GetString(ChartStringId.ArgumentHeader),
			});
			// PointDimension is the number of values per point. With 2, the grid gets the argument
			// column plus two value columns tagged 0 and 1.
			for(int i = 0; i < ((DevExpress.XtraCharts.Native.IViewArgumentValueOptions)Series.View).PointDimension; i++)
				columns.Add(new GridColumn() {
					FieldName = Series.View.GetValueCaption(i),
					UnboundType = DevExpress.Data.UnboundColumnType.String,
					Tag = i,
				});
		}
	}
}
