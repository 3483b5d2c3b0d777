/*
 * Narrows a selection multi-model to one that describes a chart series. If a chart is selected, it
 * is first replaced by the multi-model of its series template property, looked up by name through
 * the model's properties provider. The result is returned only if its underlying item is a series
 * diagram item; otherwise, and for null input, the converter returns null.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Reports.UserDesigner.Editors;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native
{
	public class SeriesViewSelectionModelConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value == null)
				return null;
			var multiModel = (IMultiModel)value;
			if (multiModel.GetUnderlyingItem() is XRChartDiagramItem)
			{
				// The property name comes from an expression, so it tracks the SeriesTemplate
				// member rather than a literal string.
				var name = ExpressionHelper.GetPropertyName<XRChart, DevExpress.XtraCharts.SeriesBase>(x => x.SeriesTemplate);
				PropertyDescriptor descriptor = multiModel.PropertiesProvider.Properties[name];
				// The descriptor's value is itself a multi-model, so the series check below
				// applies to it.
				multiModel = (IMultiModel)descriptor.GetValue(multiModel);
			}
			if (multiModel.GetUnderlyingItem() is ChartSeriesBaseDiagramItem)
				return multiModel;
			return null;
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
	public class SeriesViewSelectionModelConverterExtension : MarkupExtension
	{
		public override object ProvideValue(IServiceProvider serviceProvider)
		{
			return new SeriesViewSelectionModelConverter();
		}
	}
}
