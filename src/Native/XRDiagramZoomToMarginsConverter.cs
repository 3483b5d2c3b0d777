/*
 * Multiplies the first two bound values for a WPF multi-binding. For example, 1.5 and 20 give 30.
 * If any value is null or unset, it returns 0, and converting back throws.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class XRDiagramZoomToMarginsConverter : IMultiValueConverter {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
            if(values.Any(x => x == null || x == DependencyProperty.UnsetValue)) {
                return 0;
            }
            // Both values must be boxed doubles, because unboxing a boxed int as double throws.
            return (double)values[0] * (double)values[1];
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
    }
}
