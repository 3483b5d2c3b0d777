/*
 * Visibility converter that shows an element only while the bound value is an XRChartDiagramItem
 * or a derived type. Any other value, null included, gives Collapsed. It acts as its own markup
 * extension by returning itself, so each XAML use gets the instance created for that use.
 * ConvertBack throws, which limits it to one-way bindings.
 */
using System;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows;
using System.Globalization;
using DevExpress.Xpf.Diagram;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Reports.UserDesigner.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
    public class SelectedChartElementToVisibilityConverter : MarkupExtension, IValueConverter {

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            return value is XRChartDiagramItem ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }
    }

}
