/*
 * Shows an element of the chart designer only for tree nodes whose data kind (data source or
 * points) is the one the converter was made for.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	public class NodeDataTypeVisibilityConverter : IValueConverter {
		internal ChartElementNodeData Data { get; set; }
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			var node = value as ChartElementNodeBase;
			return node != null && node.Data == Data ? Visibility.Visible : Visibility.Collapsed;
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
}
