/*
 * Turns a chart series into the display names of the summary functions available to its chart, for
 * binding in a series editor. The companion extension creates a new converter for each XAML use.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Data;
using DevExpress.Xpf.Reports.UserDesigner.FieldList;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Reports.UserDesigner.Localization;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
    public class XRChartToSummaryFunctionsConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            SeriesBase series = value as SeriesBase;
            // Any value that is not a SeriesBase, null included, yields null rather than an empty
            // sequence.
            if(series == null)
                return null;
            // Reaches the chart through the series' IOwnedElement.ChartContainer. The Select
            // result is lazy, so the names are projected again each time a consumer enumerates
            // them.
            return CommonUtils.GetSummaryFunctions(((IOwnedElement)series).ChartContainer.Chart)
                .Select(x => x.DisplayName);
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotSupportedException();
        }
    }
    public class XRChartToSummaryFunctionsConverterExtension : MarkupExtension {
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return new XRChartToSummaryFunctionsConverter();
        }
    }
}
