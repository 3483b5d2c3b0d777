/*
 * Converts a bound value into status information by handing it to StatusInfoHelper. The markup
 * extension returns a new converter each time, and conversion works one way only.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    using System;
    using System.Globalization;
    using System.Windows.Data;
    using System.Windows.Markup;
    using DevExpress.Diagram.Core;
    using DevExpress.Xpf.Editors;
    using DevExpress.XtraReports.UI;

    public class XRModelToStatusInfoConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            // Any value, including null, is passed on as is; the result depends entirely on the
            // helper.
            return StatusInfoHelper.GetStatusInfo(value);
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
    }

    public class XRModelToStatusInfoConverterExtension : MarkupExtension {
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return new XRModelToStatusInfoConverter();
        }
    }
}
