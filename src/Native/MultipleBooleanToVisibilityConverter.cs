/*
 * Combines several bound booleans into one visibility. The result is collapsed if any value is
 * null or unset; otherwise the logical AND goes through the library's boolean-to-visibility
 * converter with the same target type, parameter and culture.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Mvvm.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class MultipleBooleanToVisibilityConverter : IMultiValueConverter {
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
			if(values.Any(x => x == null || x == DependencyProperty.UnsetValue))
				return Visibility.Collapsed;
			BooleanToVisibilityConverter converter = new BooleanToVisibilityConverter();
			// For example, true, true, false gives false. An empty array gives true because All
			// over nothing holds. A set value that is not a bool makes Cast throw.
			var b = values.Cast<bool>().All(x => x);
			return converter.Convert(b, targetType, parameter, culture);
		}
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
	public class MultipleBooleanToVisibilityConverterExtension : MarkupExtension {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return new MultipleBooleanToVisibilityConverter();
		}
	}
}
