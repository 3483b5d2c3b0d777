/*
 * Maps a validity flag to a text brush, black when true and red when false, so invalid input
 * stands out. The markup extension gives XAML a new converter instance each time it is used.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
	using System;
	using System.Windows.Data;
	using System.Windows.Markup;
	using System.Windows.Media;

	public class ErrorBrushConverter : IValueConverter {
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// The value must be a boxed bool; null or any other type throws here.
			bool b = (bool)value;
			if(!b)
				return Brushes.Red;
			return Brushes.Black;
		}
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
	public class ErrorBrushConverterExtension : MarkupExtension {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return new ErrorBrushConverter();
		}
	}
}
