/*
 * Keeps a GridControl's columns in step with a bound Series, rebuilding them when the behavior
 * attaches and whenever Series changes while attached. The layout is one argument column, one
 * column per value of the series view, then a color column, so a view with two values gives four
 * columns.
 */
using System;
using System.Collections.Generic;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Grid;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Localization;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	public class SeriesPointsColumnFiller : Behavior<GridControl> {
		public static readonly System.Windows.DependencyProperty SeriesProperty;
		static SeriesPointsColumnFiller() {
			DependencyPropertyRegistrator<SeriesPointsColumnFiller>.New()
				.Register<Series>(d => d.Series, out SeriesProperty, null, d => d.OnSeriesChanged());
		}
		protected override void OnAttached() {
			base.OnAttached();
			FillColumns(Series);
		}
		public Series Series {
			get => (Series)GetValue(SeriesProperty);
			set => SetValue(SeriesProperty, value);
		}
		void OnSeriesChanged() {
			// A change before attachment has no grid to touch, so the columns are filled later by
			// OnAttached.
			if(!IsAttached)
				return;
			FillColumns(Series);
		}
		void FillColumns(Series series) {
			// Clearing first means a null Series leaves the grid with no columns.
			AssociatedObject.Columns.Clear();
			if(Series == null)
				return;
			AssociatedObject.Columns.Add(CreateArgumentColumn(series.ActualArgumentScaleType));
			foreach(var column in CreateValuesColumns(series))
				AssociatedObject.Columns.Add(column);
			AssociatedObject.Columns.Add(CreateColorColumn());
		}
		GridColumn CreateArgumentColumn(ScaleType scaleType) {
			var column = new GridColumn() {
				Header = ChartLocalizer.GetString(ChartStringId.Argument)
			};
			// A DateTime argument scale binds to DateTimeArgument with a date editor, and every
			// other scale binds to Argument.
			if(scaleType == ScaleType.DateTime) {
				column.FieldName = "DateTimeArgument";
				column.EditSettings = new DevExpress.Xpf.Editors.Settings.DateEditSettings();
			} else {
				column.FieldName = "Argument";
			}
			return column;
		}
		IEnumerable<GridColumn> CreateValuesColumns(Series series) {
			var values = new List<GridColumn>();
			SeriesViewBase view = series.View;
			// Each value's caption serves as both header and field name, and Tag holds the value's
			// position in the view, from 0 to ValuesCount - 1.
			for(int i = 0; i < view.ValuesCount; i++) {
				string header = view.GetValueCaption(i);
				var column = new GridColumn() {
					Header = header,
					FieldName = header,
					Tag = i
				};
				// The value scale type picks the unbound type: DateTime values get a date editor,
				// and anything else is treated as Decimal.
				if(series.ValueScaleType == ScaleType.DateTime) {
					column.UnboundType = DevExpress.Data.UnboundColumnType.DateTime;
					column.EditSettings = new DevExpress.Xpf.Editors.Settings.DateEditSettings();
				} else {
					column.UnboundType = DevExpress.Data.UnboundColumnType.Decimal;
				}
				values.Add(column);
			}
			return values;
		}
		GridColumn CreateColorColumn() {
			return new GridColumn() {
				Header = ChartLocalizer.GetString(ChartStringId.SeriesEditorColor),
				FieldName = "UnboundColor",
				EditSettings = new DevExpress.Xpf.Editors.Settings.PopupColorEditSettings(),
				UnboundType = DevExpress.Data.UnboundColumnType.Object
			};
		}
	}
}
