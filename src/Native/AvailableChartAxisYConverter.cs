/*
 * Converts a selection model to the Y axes of its chart element's 2D XY diagram; converting back
 * is not supported.
 */
using System;
using System.Windows.Data;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.XtraCharts.Native;
using DevExpress.Xpf.Reports.UserDesigner.Editors;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class AvailableChartAxisYConverter : IValueConverter {
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// If the underlying item is not a chart element diagram item, or the diagram comes
			// back null, the result is null.
			var model = (value as IMultiModel).With(x => x.GetUnderlyingItem() as XRChartElementDiagramItem);
			if(model != null)
				return model.XRObject.GetXYDiagram2D().With(x => x.GetAllAxesY());
			return null;
		}
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
}
