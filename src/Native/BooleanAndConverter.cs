/*
 * Combines several bound values into one logical AND for multi-bindings; the markup extension lets
 * XAML create the converter inline.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class BooleanAndConverter : IMultiValueConverter {
		public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// Any null, unset or non-bool input yields false instead of throwing; with no inputs
			// at all the result is true, since the later Any finds nothing to negate.
			if(values.Any(x => x == null || x == DependencyProperty.UnsetValue || !(x is bool))) return false;
			return !values.Cast<bool>().Any(x => !x);
		}
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
	public class BooleanAndConverterExtension : MarkupExtension<BooleanAndConverter> { }
}
