/*
 * Reports whether the bound designer view is the classic view; the markup extension lets XAML
 * bindings create the converter inline.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Markup.Localizer;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class ReportDesignerViewToBooleanConverter : IValueConverter {
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// Null or any other value gives false, while types derived from the classic view also
			// give true.
			return value is ReportDesignerClassicView;
		}
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
	public class ReportDesignerViewToBooleanConverterExtension : MarkupExtension<ReportDesignerViewToBooleanConverter> { }
}
