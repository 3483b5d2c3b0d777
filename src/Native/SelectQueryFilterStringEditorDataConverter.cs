/*
 * Builds property editor data for a select query's filter string editor from two bindings: the
 * report diagram item and a property grid row. The row's value is a selection model of SQL
 * queries, and the query underlying it becomes the selected component. Any null or unset input
 * yields null.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Diagram.Core;
using DevExpress.Xpf.PropertyGrid;
using DevExpress.Xpf.Reports.UserDesigner.Editors;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.DataAccess.Sql;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class SelectQueryFilterStringEditorDataConverter : IMultiValueConverter {
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
			if(values.Any(x => x == null || x == DependencyProperty.UnsetValue))
				return null;
			// values[0] must be the report item and values[1] the row data, matching the binding
			// order.
			var xtraReportDiagramItem = (XtraReportDiagramItem)values[0];
			var rowData = (RowData)values[1];
			// The row value must be a SQL query selection model, and its underlying item must be a
			// select query; any other query type fails the cast.
			var selectionModel = ((SelectionModel<SqlQuery>)rowData.Value);
			var selectQuery = (SelectQuery)SelectionModelHelper<IDiagramItem, SqlQuery>.GetUnderlyingItem(selectionModel);
			return new PropertyEditorData { ReportModel = xtraReportDiagramItem, SelectedComponent = selectQuery };
		}
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
	public class SelectQueryFilterStringEditorDataConverterExtension : MarkupExtension {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return new SelectQueryFilterStringEditorDataConverter();
		}
	}
}
