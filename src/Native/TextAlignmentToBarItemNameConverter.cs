/*
 * Maps a horizontal TextAlignment or a VerticalAlignment value to the name of the ribbon bar item
 * for that alignment. Convert tries the horizontal type first, then the vertical one, and returns
 * null for any other input. The two helpers treat values outside their switch differently: the
 * vertical one returns null, while the horizontal one throws. The markup extension lets XAML
 * create the converter inline.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Xpf.Reports.UserDesigner.Localization;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class TextAlignmentToBarItemNameConverter : IValueConverter {
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// The as-casts to nullable types only unbox a boxed enum of exactly that type, so null
			// or an unrelated value falls through to the next check.
			TextAlignment? textAlignment = value as TextAlignment?;
			if(textAlignment.HasValue) return ConvertHorizontalAlignment(textAlignment.Value);
			VerticalAlignment? verticalAlighnment = value as VerticalAlignment?;
			if(verticalAlighnment.HasValue) return ConvertVerticalAlignment(verticalAlighnment.Value);
			return null;
		}
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotSupportedException();
		}
		/// <summary>
		/// VerticalAlignment.Stretch is not listed, so it reaches the default case and yields null.
		/// </summary>
		object ConvertVerticalAlignment(VerticalAlignment alignment) {
			switch(alignment) {
				case VerticalAlignment.Top:
					return "DevExpress_Xpf_Reports_Ribbon_bTextAlignTop";
				case VerticalAlignment.Center:
					return "DevExpress_Xpf_Reports_Ribbon_bTextAlignMiddle";
				case VerticalAlignment.Bottom:
					return "DevExpress_Xpf_Reports_Ribbon_bTextAlignBottom";
				default:
					return null;
			}
		}
		object ConvertHorizontalAlignment(TextAlignment alignment) {
			switch(alignment) {
				case TextAlignment.Left:
					return "DevExpress_Xpf_Reports_Ribbon_bTextAlignLeft";
				case TextAlignment.Right:
					return "DevExpress_Xpf_Reports_Ribbon_bTextAlignRight";
				case TextAlignment.Center:
					return "DevExpress_Xpf_Reports_Ribbon_bTextAlignCenter";
				case TextAlignment.Justify:
					return "DevExpress_Xpf_Reports_Ribbon_bTextAlignJustify";
				default:
					// Every named TextAlignment value is handled above, so only an undefined
					// numeric enum value ends up here.
					throw new InvalidOperationException();
			}
		}
	}
	public class TextAlignmentToBarItemNameConverterExtension : MarkupExtension<TextAlignmentToBarItemNameConverter> { }
}
