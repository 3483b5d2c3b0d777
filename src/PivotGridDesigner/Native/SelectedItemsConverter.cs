// Joins a list's selected item to a page's SelectedItems: the list shows the first of them as selected, and the
// item the user picks becomes the page's one-item selection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace DevExpress.Xpf.Reports.UserDesigner.PivotGridDesigner.Native {
	public class SelectedItemsConverter : IValueConverter {
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			return (value as IList)?.Cast<object>().FirstOrDefault();
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			return value == null ? null : new List<object> { value };
		}
	}
}
