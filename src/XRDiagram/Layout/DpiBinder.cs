/*
 * Links a diagram item's layout dependency properties to its report-unit properties through
 * two-way WPF bindings that scale values by a DPI. Each Bind method binds the item to itself: the
 * layout property is the target, the report property is the source path, and a nested converter
 * calls BoundsConverter to turn report values into WPF values and back. The dpi is captured when
 * the binding is created, so a later DPI change needs the binding to be set again.
 */
using System;
using System.Drawing.Printing;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout {
    public static class DpiBinder {
        /// <summary>
        /// Source is the item itself, so the xrProperty path is read from the same object that
        /// carries layoutProperty. Setting layoutProperty in the diagram writes the converted value
        /// back to xrProperty.
        /// </summary>
        public static void BindFloat<T>(LayoutProperties<T> item, DependencyProperty layoutProperty, DependencyProperty xrProperty, float dpi) where T : DiagramItem {
            var binding = new Binding() { Path = new PropertyPath(xrProperty), Source = item, Mode = BindingMode.TwoWay, Converter = new FloatToDoubleWithDpiConverter(dpi) };
            BindingOperations.SetBinding(item, layoutProperty, binding);
        }
        /// <summary>
        /// This is the same two-way link as BindFloat, but the converter unboxes the source as int,
        /// so xrProperty must hold an int or the conversion throws.
        /// </summary>
        public static void BindInt<T>(LayoutProperties<T> item, DependencyProperty layoutProperty, DependencyProperty xrProperty, float dpi) where T : DiagramItem {
            var binding = new Binding() { Path = new PropertyPath(xrProperty), Source = item, Mode = BindingMode.TwoWay, Converter = new IntToDoubleWithDpiConverter(dpi) };
            BindingOperations.SetBinding(item, layoutProperty, binding);
        }
        /// <summary>
        /// Binds a System.Drawing.Printing.Margins value to a WPF Thickness, scaling each side by
        /// the same dpi.
        /// </summary>
        public static void BindMargins<T>(LayoutProperties<T> item, DependencyProperty layoutProperty, DependencyProperty xrProperty, float dpi) where T : DiagramItem {
            var binding = new Binding() { Path = new PropertyPath(xrProperty), Source = item, Mode = BindingMode.TwoWay, Converter = new MarginsToThicknessWithDpiConverter(dpi) };
            BindingOperations.SetBinding(item, layoutProperty, binding);
        }
        /// <summary>
        /// Binds a PointFloat report location to a WPF Point.
        /// </summary>
        public static void BindPoint<T>(LayoutProperties<T> item, DependencyProperty layoutProperty, DependencyProperty xrProperty, float dpi) where T : DiagramItem {
            var binding = new Binding() { Path = new PropertyPath(xrProperty), Source = item, Mode = BindingMode.TwoWay, Converter = new PointFloatToPointWithDpiConverter(dpi) };
            BindingOperations.SetBinding(item, layoutProperty, binding);
        }
        /// <summary>
        /// Binds a SizeF report size to a WPF Size.
        /// </summary>
        public static void BindSize<T>(LayoutProperties<T> item, DependencyProperty layoutProperty, DependencyProperty xrProperty, float dpi) where T : DiagramItem {
            var binding = new Binding() { Path = new PropertyPath(xrProperty), Source = item, Mode = BindingMode.TwoWay, Converter = new SizeFToSizetWithDpiConverter(dpi) };
            BindingOperations.SetBinding(item, layoutProperty, binding);
        }
        /// <summary>
        /// Convert goes from the report value to the diagram value, and ConvertBack goes the other
        /// way. Each direction unboxes its input directly, so a value of another type, or null,
        /// throws.
        /// </summary>
        class PointFloatToPointWithDpiConverter : IValueConverter {
            /// <summary>
            /// Every dpi field is a double, while the Bind methods pass a float; that widening is
            /// exact.
            /// </summary>
            readonly double dpi;
            public PointFloatToPointWithDpiConverter(double dpi) {
                this.dpi = dpi;
            }
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
                return BoundsConverter.ToPoint((PointFloat)value, dpi);
            }
            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
                return BoundsConverter.ToPointFloat((Point)value, dpi);
            }
        }
        /// <summary>
        /// Reads a System.Drawing.PointF instead of PointFloat; the back conversion uses the same
        /// BoundsConverter.ToPointFloat call as the class above.
        /// </summary>
        class PointFToPointWithDpiConverter : IValueConverter {
            readonly double dpi;
            public PointFToPointWithDpiConverter(double dpi) {
                this.dpi = dpi;
            }
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
                return BoundsConverter.ToPoint((System.Drawing.PointF)value, dpi);
            }
            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
                return BoundsConverter.ToPointFloat((Point)value, dpi);
            }
        }
        /// <summary>
        /// Converts a System.Drawing.SizeF to a WPF Size and back, scaled by dpi.
        /// </summary>
        class SizeFToSizetWithDpiConverter : IValueConverter {
            readonly double dpi;
            public SizeFToSizetWithDpiConverter(double dpi) {
                this.dpi = dpi;
            }
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
                return BoundsConverter.ToSize((System.Drawing.SizeF)value, dpi);
            }
            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
                return BoundsConverter.ToSizeF((Size)value, dpi);
            }
        }      
        /// <summary>
        /// The source is an int; ConvertBack expects a boxed double and returns the result of
        /// BoundsConverter.ToInt.
        /// </summary>
        class IntToDoubleWithDpiConverter : IValueConverter {
            readonly double dpi;
            public IntToDoubleWithDpiConverter(double dpi) {
                this.dpi = dpi;
            }
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
                return BoundsConverter.ToDouble((int)value, dpi);
            }
            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
                return BoundsConverter.ToInt((double)value, dpi);
            }
        }
        /// <summary>
        /// The source is a float; ConvertBack expects a boxed double and hands it to
        /// BoundsConverter.ToFloat at the same dpi.
        /// </summary>
        class FloatToDoubleWithDpiConverter : IValueConverter {
            readonly double dpi;
            public FloatToDoubleWithDpiConverter(double dpi) {
                this.dpi = dpi;
            }
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
                return BoundsConverter.ToDouble((float)value, dpi);
            }
            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
                return BoundsConverter.ToFloat((double)value, dpi);
            }
        }
        /// <summary>
        /// Margins stores its sides as ints, so the Thickness coming back goes through
        /// BoundsConverter.ToMargins at the same dpi.
        /// </summary>
        class MarginsToThicknessWithDpiConverter : IValueConverter {
            readonly double dpi;
            public MarginsToThicknessWithDpiConverter(double dpi) {
                this.dpi = dpi;
            }
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
                return BoundsConverter.ToThickness((Margins)value, dpi);
            }
            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
                return BoundsConverter.ToMargins((Thickness)value, dpi);
            }
        }
    }
}
