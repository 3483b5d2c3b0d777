/*
 * Converts between drawing images and WPF image sources in both binding directions.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using DevExpress.Mvvm.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class ImageToImageSourceConverter: IValueConverter {
		/// <summary>
		/// The defaulted parameters let code call Convert with just the value; a value of the wrong
		/// type becomes null through the as cast.
		/// </summary>
		public object Convert(object value, Type targetType = null, object parameter = null, CultureInfo culture = null) {
			return (value as Image).With(x => WinImageHelper.GetImageSource(x));
		}
		public object ConvertBack(object value, Type targetType = null, object parameter = null, CultureInfo culture = null) {
			return (value as ImageSource).With(x => WinImageHelper.GetImage(x));
		}
	}
}
