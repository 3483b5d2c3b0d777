/*
 * Binding converters for designer editors. One returns the X axes of the selected chart element's
 * 2D XY diagram. An abstract multi-value converter returns the report bands that every selected
 * cross-band control can accept, and leaves the test for a single band to its subclasses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using DevExpress.XtraReports.UI;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.XtraCharts.Native;
using DevExpress.Xpf.Reports.UserDesigner.Editors;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class AvailableChartAxisXConverter : IValueConverter {
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// Only a selection whose underlying item is a chart element diagram item gets axes;
			// otherwise, or when GetXYDiagram2D yields null, the result is null.
			var model = (value as IMultiModel).With(x => x.GetUnderlyingItem() as XRChartElementDiagramItem);
			if(model != null)
				return model.XRObject.GetXYDiagram2D().With(x => x.GetAllAxesX());
			return null;
		}
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
	public abstract class AvailableBandsConverter : IMultiValueConverter {
		protected abstract bool IsValidIndex(Band band, XRCrossBandControl cbControl);
		public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// values[0] is the report diagram item and values[1] the selection model.
			if(values.Any(x => x == null || x == DependencyProperty.UnsetValue))
				return null;
			// This query is lazy, so it runs again for Any and for each band that is tested.
			IEnumerable<XRCrossBandControl> selectedCrossBands =
				((IMultiModel)values[1]).GetAllUnderlyingItems()
				.OfType<XRCrossBandControlDiagramItem>().Select(x => x.XRObject);
			if(!selectedCrossBands.Any())
				return null;
			// A band is kept only if every selected control accepts it; with two selected
			// controls, both must pass IsValidIndex.
			return ((XtraReportDiagramItem)values[0]).XRObject.AllBands
					.Where(x => IsValidBand(selectedCrossBands, x)).ToList();
		}
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotSupportedException();
		}
		bool IsValidBand(IEnumerable<XRCrossBandControl> crossBandControls, Band band) {
			return crossBandControls.All(x => IsValidIndex(band, x));
		}
	}
}
