/*
 * Turns an alignment value into its localized hint text for the designer. Horizontal values are
 * checked before vertical ones, and any other input gives null. Each helper asks
 * ReportDesignerLocalizer for the text on every call, so the hint reflects the localization in
 * effect when the binding converts, not when the converter was created. The helpers use no
 * converter state and are static. The markup extension lets XAML create the converter inline.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Xpf.Reports.UserDesigner.Localization;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class TextAlignmentToHintConverter : IValueConverter {
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// Only a boxed TextAlignment succeeds here; a boxed VerticalAlignment yields no value
			// and moves on to the second check.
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
		/// VerticalAlignment.Stretch has no hint and returns null, so a binding to it shows no hint
		/// text.
		/// </summary>
		static object ConvertVerticalAlignment(VerticalAlignment alignment) {
			switch(alignment) {
				case VerticalAlignment.Top:
					return ReportDesignerLocalizer.GetString(ReportDesignerStringId.TextVerticalAlignment_Top_Hint);
				case VerticalAlignment.Center:
					return ReportDesignerLocalizer.GetString(ReportDesignerStringId.TextVerticalAlignment_Center_Hint);
				case VerticalAlignment.Bottom:
					return ReportDesignerLocalizer.GetString(ReportDesignerStringId.TextVerticalAlignment_Bottom_Hint);
				default:
					return null;
			}
		}
		/// <summary>
		/// Each of the four named TextAlignment values maps to its own localized hint.
		/// </summary>
		static object ConvertHorizontalAlignment(TextAlignment alignment) {
			switch(alignment) {
				case TextAlignment.Left:
					return ReportDesignerLocalizer.GetString(ReportDesignerStringId.TextHorizontalAlignment_Left_Hint);
				case TextAlignment.Right:
					return ReportDesignerLocalizer.GetString(ReportDesignerStringId.TextHorizontalAlignment_Right_Hint);
				case TextAlignment.Center:
					return ReportDesignerLocalizer.GetString(ReportDesignerStringId.TextHorizontalAlignment_Center_Hint);
				case TextAlignment.Justify:
					return ReportDesignerLocalizer.GetString(ReportDesignerStringId.TextHorizontalAlignment_Justify_Hint);
				default:
					// Never reached for the four named alignments; only an out-of-range enum value
					// throws here.
					throw new InvalidOperationException();
			}
		}
	}
	public class TextAlignmentToHintConverterExtension : MarkupExtension<TextAlignmentToHintConverter> { }
}
