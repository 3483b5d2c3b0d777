/*
 * Maps a chart diagram item, or a chart element item through its Chart, to one of the XRChart's
 * palette repositories for binding. It returns PaletteRepository when ChartRepository is set to
 * PaletteRepository, and IndicatorsPaletteRepository for any other setting.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class XRChartDiagramItemToPaletteRepositoryConverter : IValueConverter {
        public ChartRepository ChartRepository { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            XRChartDiagramItem chartItem = value as XRChartDiagramItem;
            if(chartItem == null) {
                XRChartElementDiagramItem elementItem = value as XRChartElementDiagramItem;
                // Any other value, null included, converts to null.
                if(elementItem == null)
                    return null;
                chartItem = elementItem.Chart;
            }
            XRChart chartControl = chartItem.XRObject;
            if(ChartRepository != ChartRepository.PaletteRepository)
                return chartControl.IndicatorsPaletteRepository;
            return chartControl.PaletteRepository;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            // ConvertBack passes the value through unchanged, so a two-way binding writes back the
            // repository object itself.
            return value;
        }
    }
}
