/*
 * Gives XAML a converter that combines several bound values with a logical AND into one bool. Each
 * use of the markup extension creates a new converter.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class AndMultiConverterExtension : MarkupExtension {
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return new AndMultiConverter();
        }
    }
    public class AndMultiConverter : IMultiValueConverter {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
            // Anything that is not a bool, including null, counts as false. For example, the
            // values true, null, true give false.
            return values.Select(x => x as bool?).Select(x => x.GetValueOrDefault()).Aggregate((a, b) => a && b);
        }
        object[] IMultiValueConverter.ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
            // Only one-way bindings are supported.
            throw new NotSupportedException();
        }
    }
}
