/*
 * Turns a font family name into a WPF FontFamily, and reduces a System.Drawing FontStyle to plain,
 * bold, italic or bold italic for display. Converting back parses a style name, while the family
 * converter supports only one direction.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Drawing;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class FontFamilyStringToActualFontFamilyConverter : IValueConverter {
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			// A null value falls back to "Times New Roman"; any other value is used through
			// ToString.
			return new System.Windows.Media.FontFamily(value == null ? "Times New Roman" : value.ToString());
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
	public class FontStyleToListBoxItemStyleConverter : IValueConverter {
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			if(value != null) {
				FontStyle realStyle = (FontStyle)value;
				// The combined check must come first, since Bold|Italic|Underline also passes the
				// single-flag checks; it yields Bold|Italic.
				if(realStyle.HasFlag(FontStyle.Italic) && realStyle.HasFlag(FontStyle.Bold))
					return FontStyle.Bold | FontStyle.Italic;
				if(realStyle.HasFlag(FontStyle.Italic))
					return FontStyle.Italic;
				if(realStyle.HasFlag(FontStyle.Bold))
					return FontStyle.Bold;
			}
			// Reached for null and for styles with neither flag, such as Underline alone.
			return FontStyle.Regular;
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			// Enum.Parse accepts comma-separated names, so "Bold, Italic" becomes the combined
			// value; a null value throws.
			return (FontStyle)Enum.Parse(typeof(FontStyle), value.ToString());
		}
	}
}
