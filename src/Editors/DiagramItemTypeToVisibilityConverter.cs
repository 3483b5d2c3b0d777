/*
 * Shows an editor element only for items of the type given as the converter parameter: the item
 * itself or, for a report item, the report object it shows.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	public class DiagramItemTypeToVisibilityConverter : IValueConverter {
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			var type = parameter as Type;
			if(type == null || value == null)
				return Visibility.Collapsed;
			var item = value as IXRDiagramItem;
			bool matches = type.IsInstanceOfType(value) || (item != null && type.IsInstanceOfType(item.XRObject));
			return matches ? Visibility.Visible : Visibility.Collapsed;
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
}
