/*
 * Finds the chart that owns whatever chart element is selected in the designer, so chart panels
 * can bind to that chart.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Reports.UserDesigner.Editors;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class ChartElementSelectionModelToXRChartConverter : IValueConverter {
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			IMultiModel multiModel = value as IMultiModel;
			if(multiModel == null) {
				return null;
			}
			// If the underlying object is not a ChartElement, With yields null, and so does the
			// conversion; otherwise the container search decides the result.
			object xrObject = multiModel.GetUnderlyingXRObject<object>();
			return ((xrObject as ChartElement).With(x => CommonUtils.FindChartContainer(x)));
		}
		/// <summary>
		/// One-way: a chart is never turned back into a selection.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
	/// <summary>
	/// Gives each XAML use a new converter.
	/// </summary>
	public class ChartElementSelectionModelToXRChartConverterExtension : MarkupExtension {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return new ChartElementSelectionModelToXRChartConverter();
		}
	}
}
