/*
 * Converter that maps a chart series to the small icon of its view type. It turns the image from
 * chart resources into a WPF image source and gives null for values that are not series. The
 * markup extension creates the converter from XAML.
 */
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Mvvm.Native;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class SeriesToIconConverter : IValueConverter {
		public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// With skips the lookup and returns null when the value is not a Series.
			return (value as DevExpress.XtraCharts.Series).With(x => WinImageHelper.GetImageSource(DevExpress.XtraCharts.Native.ImageResourcesUtils.GetImageFromResources(x.View,
				DevExpress.XtraCharts.Native.SeriesViewImageType.Small)));
		}
		public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture) { throw new System.NotSupportedException(); }
	}
	public class SeriesToIconConverterExtension : MarkupExtension {
		public override object ProvideValue(System.IServiceProvider serviceProvider) {
			return new SeriesToIconConverter();
		}
	}
}
