/*
 * Binding converter that returns the legend name of the chart owning the selected chart element.
 * It returns null when the value is not a multi-model or when its underlying item is not a chart
 * element diagram item. The markup extension lets XAML create a new converter in place, and
 * ConvertBack is not supported.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Reports.UserDesigner.Editors;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraCharts.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class LegendNullTextConverter : IValueConverter {
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// The type test already fails on null, so both checks lead to null.
			if(value == null || !(value is IMultiModel))
				return null;
			var multiModel = (IMultiModel)value;
			var selectedComponent = multiModel.GetUnderlyingItem() as XRChartElementDiagramItem;
			if(selectedComponent == null)
				return null;
			var underlyingChartElement = selectedComponent.XRObject;
			// Walks up from the element to the chart that owns it.
			DevExpress.XtraCharts.Native.Chart parentChart = CommonUtils.FindOwnerChart(underlyingChartElement);
			return parentChart.Legend.Name;
		}
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) { throw new NotSupportedException(); }
	}

	public class LegendNullTextConverterExtension : MarkupExtension {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return new LegendNullTextConverter();
		}
	}
}
