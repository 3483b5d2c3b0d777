/*
 * Multi-binding converter that builds property editor data for a SQL query row of the property
 * grid. The report diagram item comes first and the row data second. The row's value is a
 * selection model of queries, from which the underlying query is taken. ConvertBack is not
 * supported.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Diagram.Core;
using DevExpress.DataAccess.Sql;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.PropertyGrid;
using DevExpress.Xpf.Reports.UserDesigner.Editors;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class SqlQueryEditorDataConverter : IMultiValueConverter {
		public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// Returns null while any source is null or still unset, so no cast runs on a missing
			// value.
			if(values.Any(x => x == null || x == DependencyProperty.UnsetValue))
				return null;
			XtraReportDiagramItem reportDiagramItem = (XtraReportDiagramItem)values[0];
			RowData rowData = (RowData)values[1];
			// The row is cast to EditableDataObject, and its value must be a selection model of
			// SQL queries or the cast throws.
			var selectedItem = (SelectionModel<SqlQuery>)((EditableDataObject)rowData).Value;
#pragma warning disable 168
			SqlQuery selectedComponent = null;
			// If the underlying query cannot be obtained, the failure is swallowed. The editor
			// data then has a null SelectedComponent but still holds the report model.
			try {
				selectedComponent = SelectionModelHelper<IDiagramItem, SqlQuery>.GetUnderlyingItem(selectedItem);
			}
			catch { }
#pragma warning restore 168
			return new PropertyEditorData() { ReportModel = reportDiagramItem, SelectedComponent = selectedComponent };
		}
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) { throw new NotSupportedException(); }
	}

	public class SqlQueryEditorDataConverterExtension : MarkupExtension {
		public override object ProvideValue(System.IServiceProvider serviceProvider) {
			return new SqlQueryEditorDataConverter();
		}
	}
}
