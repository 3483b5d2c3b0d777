/*
 * The bands a page info may count its pages by (its RunningBand editor): none and the report's group
 * bands, by name.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Mvvm.Native;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class RunningBandsConverter : MarkupExtension, IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            var report = value as XtraReport;
            return report == null ? null : LinqExtensions.Yield<GroupBand>(null).Concat(report.AllBands.OfType<GroupBand>()).ToArray();
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }
    }
}
