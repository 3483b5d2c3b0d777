/*
 * The selection of a picker whose items are new objects, one of each type (the sparkline views, the colorizers): the
 * item of the bound value's type, so the row shows its current value; a picked item goes back as it is. The value is
 * bound first, the picker's items second.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class ItemOfValueTypeConverter : MarkupExtension, IMultiValueConverter {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
            var items = values[1] as IEnumerable;
            return values[0] == null || items == null ? null : items.Cast<object>().FirstOrDefault(x => x.GetType() == values[0].GetType());
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
            return new[] { value, Binding.DoNothing };
        }
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }
    }
}
