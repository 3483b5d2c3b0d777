/*
 * Converters of the chart's series collection editor. Series that the chart creates from its
 * series template are not edited there, so their items are disabled, and new series go before
 * them: the position of a new item is the index of the first auto-created series, or the end of
 * the list.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Windows.Data;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	public class SeriesEditorIsEnabledConverter : IValueConverter {
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			var series = value as Series;
			return series == null || !series.IsAutoCreated;
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
	public class SeriesEditorAddNewItemPositionConverter : IValueConverter {
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			var items = value as IEnumerable;
			if(items == null)
				return 0;
			int index = 0;
			foreach(object item in items) {
				var series = item as Series;
				if(series != null && series.IsAutoCreated)
					break;
				index++;
			}
			return index;
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
}
