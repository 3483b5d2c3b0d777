/*
 * Gives the series editors the chart series selected in the chart designer's selection model;
 * null when the selection is not a series.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
	public class SelectionModelToSeriesBaseConverter : IValueConverter {
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			var model = value as IMultiModel;
			if(model == null || !(model.PropertiesProvider is PropertiesProvider<IDiagramItem, SeriesBase>))
				return null;
			return SelectionModelHelper<IDiagramItem, SeriesBase>.GetUnderlyingItem(model);
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
}
