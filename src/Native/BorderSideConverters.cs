/*
 * Turns a BorderSide flags value into whether it includes any of the sides named by Border, for
 * one-way XAML bindings. The markup extension copies Border into each converter it creates.
 */
using System;
using System.Globalization;
using System.Windows.Markup;
using System.Windows.Data;
using DevExpress.XtraPrinting;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class BorderSideToBooleanConverterExtension : MarkupExtension {
        public BorderSide Border { get; set; }
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return new BorderSideToBooleanConverter() { Border = Border };
        }
    }
    public class BorderSideToBooleanConverter : IValueConverter {
        public BorderSide Border { get; set; }
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            // The result is true when any flag is shared: Border set to Left with the value
            // Left|Top gives true. A null value, or Border left at zero, gives false.
            return value != null && ((BorderSide)value & Border) != 0;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
    }
}
