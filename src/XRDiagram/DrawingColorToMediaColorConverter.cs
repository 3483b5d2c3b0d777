/*
 * Converts between the report's colors (System.Drawing) and WPF colors, both ways, keeping alpha.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class DrawingColorToMediaColorConverter : IValueConverter {
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			// Null and anything that isn't a System.Drawing.Color are returned unchanged.
			if(!(value is System.Drawing.Color))
				return value;
			var color = (System.Drawing.Color)value;
			return System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B);
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			// Likewise, any value that isn't a WPF Color is returned as it is.
			if(!(value is System.Windows.Media.Color))
				return value;
			var color = (System.Windows.Media.Color)value;
			// The result is an unnamed color, so it won't equal a named color with the same ARGB,
			// such as Color.Red.
			return System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B);
		}
	}
}
