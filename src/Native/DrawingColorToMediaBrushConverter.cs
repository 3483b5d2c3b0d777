/*
 * Converters of the designer's own bindings: a report color (System.Drawing) to a WPF brush and
 * back, report padding to a WPF thickness in device-independent pixels, a report text alignment
 * to a WPF vertical alignment, a width to a uniform thickness, and a value to a sequence of that
 * one value.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using DevExpress.XtraPrinting;
using TextAlignment = DevExpress.XtraPrinting.TextAlignment;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class DrawingColorToMediaBrushConverter : IValueConverter {
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			if(!(value is System.Drawing.Color))
				return null;
			var color = (System.Drawing.Color)value;
			return new SolidColorBrush(Color.FromArgb(color.A, color.R, color.G, color.B));
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			var brush = value as SolidColorBrush;
			return brush == null ? System.Drawing.Color.Empty : System.Drawing.Color.FromArgb(brush.Color.A, brush.Color.R, brush.Color.G, brush.Color.B);
		}
	}
	/// <summary>
	/// Padding is kept in the report's units (PaddingInfo.Dpi per inch); WPF works in 96 per inch.
	/// </summary>
	public class PaddingInfoToThicknessConverter : IValueConverter {
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			if(!(value is PaddingInfo))
				return new Thickness();
			var padding = (PaddingInfo)value;
			double scale = padding.Dpi > 0 ? 96d / padding.Dpi : 1d;
			return new Thickness(padding.Left * scale, padding.Top * scale, padding.Right * scale, padding.Bottom * scale);
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
	public class TextAlignmentToVerticalAlignmentConverter : IValueConverter {
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			TextAlignment alignment = (TextAlignment)value;
			TextAlignment topAlignment = TextAlignment.TopLeft | TextAlignment.TopCenter | TextAlignment.TopRight | TextAlignment.TopJustify;
			TextAlignment bottomAlignment = TextAlignment.BottomLeft | TextAlignment.BottomCenter | TextAlignment.BottomRight | TextAlignment.BottomJustify;
			if((alignment & topAlignment) != 0)
				return VerticalAlignment.Top;
			if((alignment & bottomAlignment) != 0)
				return VerticalAlignment.Bottom;
			return VerticalAlignment.Center;
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
	public class WidthToThicknessConverter : IValueConverter {
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			return value is double ? new Thickness((double)value) : new Thickness();
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
	/// <summary>
	/// With UseEnumerableConverter a value that is already a sequence passes through; any other
	/// value becomes a one-item array, and null an empty one.
	/// </summary>
	public class YieldConverter : IValueConverter {
		public bool UseEnumerableConverter { get; set; }
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			if(UseEnumerableConverter && value is IEnumerable && !(value is string))
				return value;
			return value == null ? new object[0] : new[] { value };
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
}
