/*
 * Turns a chart, or any chart element inside one, into the list of palette view models for a
 * binding. For an element, the converter walks up to the chart that contains it. It then picks
 * either the regular or the indicators palette repository according to ChartRepository, which the
 * markup extension copies from XAML onto each new converter.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    using System;
    using System.Globalization;
    using System.Windows.Data;
    using System.Windows.Markup;
    using DevExpress.XtraCharts;
    using DevExpress.XtraCharts.Native;
    using DevExpress.Xpf.Core.Native;
    using DevExpress.XtraReports.UI;
    
    public class PalettesToPaletteViewModelsConverter : IValueConverter {
        public ChartRepository ChartRepository { get; set; }
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            XRChart chart = value as XRChart;
            // A value that is not a chart is treated as a chart element; anything else yields
            // null. The cast below throws if the container found is not an XRChart.
            if(chart == null) {
                var chartElement = value as ChartElement;
                if(chartElement == null) return null;
                chart = (XRChart)CommonUtils.FindChartContainer(chartElement);
            }
            // Any ChartRepository value other than PaletteRepository selects the indicators
            // palette repository.
            PaletteRepository paletteRepository = this.ChartRepository == ChartRepository.PaletteRepository ?
                chart.PaletteRepository : chart.IndicatorsPaletteRepository;
            return PaletteCollectionUITypeEditorHelper.GetPaletteViewModels(paletteRepository);
        }

        /// <summary>
        /// The conversion is one-way; converting back throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
    }
    public class PalettesToPaletteViewModelsConverterExtension : MarkupExtension {
        public ChartRepository ChartRepository { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider) {
            return new PalettesToPaletteViewModelsConverter() { ChartRepository = ChartRepository };
        }
    }
}
