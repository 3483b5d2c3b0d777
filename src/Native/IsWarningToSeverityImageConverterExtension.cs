/*
 * Markup extension that returns itself as a multi-value converter. It turns (isWarning, isMedium,
 * useLargeImages) into a Warning or Error image, and gives null if any value is null or unset.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	using System;
	using System.Globalization;
	using System.Linq;
	using System.Windows;
	using System.Windows.Data;
	using System.Windows.Markup;
	using DevExpress.Xpf.Core;
	using DevExpress.Xpf.Core.Native;

	public class IsWarningToSeverityImageConverterExtension : MarkupExtension, IMultiValueConverter {
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
			if(values.Any(x => x == null || x == DependencyProperty.UnsetValue))
				return null;
			bool isWarning = (bool)values[0];
			bool isMedium = (bool)values[1];
			bool useLargeImages = (bool)values[2];

			// For example, (true, false, true) gives "Warning_32x32.png" and (false, false, false)
			// gives "Error_16x16.png".
			string size = isMedium || useLargeImages ? "32x32" : "16x16";
			string imageName = (isWarning ? "Warning" : "Error") + "_" + size + ".png";
			var info = (DXImageInfo)new DXImageConverter().ConvertFromInvariantString(imageName);
			return ImageSourceHelper.GetImageSource(info.MakeUri());
		}
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
		public override object ProvideValue(IServiceProvider serviceProvider) { return this; }
	}
}
