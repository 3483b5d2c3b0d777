/*
 * Multi-binding converter that combines the diagram (first value) and a field-list node (second
 * value) into the data a field-list context menu binds to. Any null or unset value gives null, and
 * converting back throws.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.FieldList.Native {
	using System;
	using System.Globalization;
	using System.Linq;
	using System.Windows;
	using System.Windows.Data;
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

	public class FieldListContextMenuDataContextConverter : IMultiValueConverter {
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
			if(values.Any(x => x == null || x == DependencyProperty.UnsetValue))
				return null;
			XRDiagramControl diagram = (XRDiagramControl) values[0];
			FieldListNodeBase node = (FieldListNodeBase) values[1];
			return new FieldListContextMenuItemsData(diagram, node);
		}
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
}
