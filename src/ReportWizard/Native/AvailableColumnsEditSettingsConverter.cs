/*
 * Multi-binding converter that builds the column list for a grid row's editor. values[0] is the
 * available columns and values[1] is the row's RowData. If the row is a ColumnSummaries whose
 * Column is not in the available list, that column goes first in a new array, so the current
 * choice can still be shown. A null or unset input gives an empty list.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Native {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows;
	using System.Windows.Data;
	using System.Windows.Markup;
	using DevExpress.Data.XtraReports.DataProviders;
	using DevExpress.Mvvm.Native;
	using DevExpress.Utils;
	using DevExpress.Xpf.Grid;
	using DevExpress.XtraReports.Wizards;

	public class AvailableColumnsEditSettingsConverter : MarkupExtension, IMultiValueConverter {
		public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			if(values.Any(x => x == null || x == DependencyProperty.UnsetValue))
				return Enumerable.Empty<ColumnInfo>();
			var availableColumns = Guard.ArgumentMatchType<IEnumerable<ColumnInfo>>(values[0], "values[0]");
			var rowData = Guard.ArgumentMatchType<RowData>(values[1], "values[1]");
			var columnSummaries = rowData.Row as ColumnSummaries;
			var column = columnSummaries.With(x => x.Column);
			if(column == null || availableColumns.Contains(column)) return availableColumns;
			return column.Yield()
				.Concat(availableColumns)
				.ToArray();
		}
		/// <summary>
		/// Returning itself lets the converter be written directly as a markup extension in XAML.
		/// </summary>
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return this;
		}
		object[] IMultiValueConverter.ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
}
