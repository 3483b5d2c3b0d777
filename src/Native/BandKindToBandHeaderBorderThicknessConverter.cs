/*
 * Chooses a band header's border from the band kind, and returns itself as its own markup
 * extension so XAML can use it directly.
 */
using System;
using System.Windows;
using System.Windows.Data;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class BandKindToBandHeaderBorderThicknessConverter : System.Windows.Markup.MarkupExtension, IValueConverter {
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// Unboxing throws if the value is not a BandKind.
			BandKind bandKind = (BandKind)value;
			// Only the bottom margin gets a bottom edge; Thickness(1, 1, 1, 0) leaves all other
			// headers open at the bottom.
			if(bandKind == BandKind.BottomMargin)
				return new Thickness(1, 1, 1, 1);
			return new Thickness(1, 1, 1, 0);
		}
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotSupportedException();
		}
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return this;
		}
	}
}
