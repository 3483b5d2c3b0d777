/*
 * Converts a selection model to the panes of a chart's 2D XY diagram. It accepts either a selected
 * chart element or a selected XRChart control.
 */
using System;
using System.Windows.Data;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Reports.UserDesigner.Editors;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class AvailableChartPanesConverter : IValueConverter {
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			IMultiModel model = value as IMultiModel;
			if(model == null)
				return null;
			// A missing model, a missing diagram item or an unsupported object type each end the
			// conversion with null.
			var diagramItem = model.GetUnderlyingItem() as IXRDiagramItem;
			if(diagramItem == null)
				return null;
			var xrObject = diagramItem.XRObject;
			ChartElement chartElement;
			if(xrObject is ChartElement)
				chartElement = (ChartElement)xrObject;
			else if(xrObject is XRChart)
				chartElement = ((XRChart)xrObject).Chart;
			else
				return null;
			return chartElement.GetXYDiagram2D().With(x => x.GetAllPanes());
		}
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
}
