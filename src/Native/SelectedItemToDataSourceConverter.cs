/*
 * Chooses the data sources the field list shows, based on the designer's current selection. A
 * chart or chart series selection gets data sources rebuilt for the report; any other selection
 * gets the bound list unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using DevExpress.Diagram.Core;
using DevExpress.Xpf.Reports.UserDesigner.FieldList;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class SelectedItemToDataSourceConverter : IMultiValueConverter {
		public object Convert(Object[] values, Type targetType, Object parameter, System.Globalization.CultureInfo culture) {
			// Expects the field list nodes at index 0 and the report diagram item at index 1. If
			// either is null or DependencyProperty.UnsetValue, the result is null.
			if(values.Any(x => x == null || x == DependencyProperty.UnsetValue)) return null;
			var dataSources = (IEnumerable<FieldListNodeBase>)values[0];
			var designer = (XtraReportDiagramItem)values[1];
			if(designer.SelectedModel is XRChartDiagramItem || designer.SelectedModel is ChartSeriesBaseDiagramItem) {
				// Data sources are rebuilt from the report and diagram, with the flag passed as
				// true, instead of reusing the bound list.
				return FieldListDataSource.GetDataSources(designer.XRObject, designer.Diagram, true);
			}
			return dataSources;
		}
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
	public class SelectedItemToDataSourceConverterExtension : MarkupExtension<SelectedItemToDataSourceConverter> {
	}
}
