/*
 * Maps a printing TextAlignment to a WPF HorizontalAlignment by testing flag bits, in one
 * direction only, and pairs it with a markup extension for inline XAML use.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Data.Internal;
using DevExpress.XtraPrinting;
using TextAlignment = DevExpress.XtraPrinting.TextAlignment;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class TextAlignmentToHorizontalAlignmentConverter : IValueConverter {
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// The unboxing cast throws for null or for any value that is not a TextAlignment.
			TextAlignment alignment = (TextAlignment)value;
			TextAlignment rightAlignment = TextAlignment.TopRight | TextAlignment.MiddleRight | TextAlignment.BottomRight;
			TextAlignment centerAlignment = TextAlignment.TopCenter | TextAlignment.MiddleCenter | TextAlignment.BottomCenter;
			TextAlignment justifyAlignment = TextAlignment.TopJustify | TextAlignment.MiddleJustify | TextAlignment.BottomJustify;
			// The checks run in the order right, center, justify, and Left is the fallback. For
			// example, MiddleCenter matches only the center mask and gives Center, while TopLeft
			// matches none of the masks and gives Left.
			if((alignment & rightAlignment) != 0)
				return HorizontalAlignment.Right;
			if((alignment & centerAlignment) != 0)
				return HorizontalAlignment.Center;
			// Justified text has no HorizontalAlignment of its own, so it is mapped to Stretch.
			if((alignment & justifyAlignment) != 0)
				return HorizontalAlignment.Stretch;
			return HorizontalAlignment.Left;
		}
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
	public class TextAlignmentToHorizontalAlignmentConverterExtension : MarkupExtension {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return new TextAlignmentToHorizontalAlignmentConverter();
		}
	}
}
