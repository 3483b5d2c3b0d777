/*
 * Turns empty strings into null for one-way bindings; the markup extension lets XAML create the
 * converter inline.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class EmptyStringToNullConverter : IValueConverter {
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// The cast throws for a non-string value; null and empty strings both become null, and
			// any other string passes through unchanged.
			if(String.IsNullOrEmpty((string)value)) return null;
			return value;
		}
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
	public class EmptyStringToNullConverterExtension : MarkupExtension<EmptyStringToNullConverter> { }
}
