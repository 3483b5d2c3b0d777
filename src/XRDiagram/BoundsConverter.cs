/*
 * Converts lengths, points, sizes and margins between report units and the diagram's units. A
 * report unit is 1/dpi inch (dpi being the report's DPI: 100 for hundredths of an inch, 254 for
 * tenths of a millimeter); a diagram unit is 1/96 inch, the WPF device-independent pixel. For
 * example, 100 report units at 100 DPI are 96 diagram units.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows;
using DevExpress.Utils;
using Point = System.Windows.Point;
using Size = System.Windows.Size;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public static class BoundsConverter {
		public const double DiagramDpi = 96d;
		public static double ToDouble(float value, double dpi) { return value * DiagramDpi / dpi; }
		public static double ToDouble(int value, double dpi) { return value * DiagramDpi / dpi; }
		public static float ToFloat(double value, double dpi) { return (float)(value * dpi / DiagramDpi); }
		public static int ToInt(double value, double dpi) { return (int)Math.Round(value * dpi / DiagramDpi); }
		public static Point ToPoint(PointFloat point, double dpi) { return new Point(ToDouble(point.X, dpi), ToDouble(point.Y, dpi)); }
		public static Point ToPoint(PointF point, double dpi) { return new Point(ToDouble(point.X, dpi), ToDouble(point.Y, dpi)); }
		public static PointFloat ToPointFloat(Point point, double dpi) { return new PointFloat(ToFloat(point.X, dpi), ToFloat(point.Y, dpi)); }
		public static Size ToSize(SizeF size, double dpi) { return new Size(Math.Max(0, ToDouble(size.Width, dpi)), Math.Max(0, ToDouble(size.Height, dpi))); }
		public static SizeF ToSizeF(Size size, double dpi) { return new SizeF(ToFloat(size.Width, dpi), ToFloat(size.Height, dpi)); }
		public static Thickness ToThickness(Margins margins, double dpi) {
			return new Thickness(ToDouble(margins.Left, dpi), ToDouble(margins.Top, dpi), ToDouble(margins.Right, dpi), ToDouble(margins.Bottom, dpi));
		}
		public static Margins ToMargins(Thickness thickness, double dpi) {
			return new Margins(ToInt(thickness.Left, dpi), ToInt(thickness.Right, dpi), ToInt(thickness.Top, dpi), ToInt(thickness.Bottom, dpi));
		}
	}
	public static class BoundsConverterExtensions {
		public static double ToDouble(this float value, double dpi) { return BoundsConverter.ToDouble(value, dpi); }
		public static double ToDouble(this int value, double dpi) { return BoundsConverter.ToDouble(value, dpi); }
		public static float ToFloat(this double value, double dpi) { return BoundsConverter.ToFloat(value, dpi); }
		public static Point ToPoint(this PointF point, double dpi) { return BoundsConverter.ToPoint(point, dpi); }
		public static Point ToPoint(this PointFloat point, double dpi) { return BoundsConverter.ToPoint(point, dpi); }
		public static Size ToSize(this SizeF size, double dpi) { return BoundsConverter.ToSize(size, dpi); }
	}
}
