/*
 * Merges a report diagram item and the selected multi-model into one PropertyEditorData object for
 * a XAML multi-binding. A markup extension makes the converter usable inline.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;


namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	public class PropertyEditorData {
		public XtraReportDiagramItem ReportModel { get; set; }
		public object SelectedComponent { get; set; }
	}
	public class PropertyEditorDataConverter : IMultiValueConverter {
		public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// If either input is null or unset, the result is null, so no editor data exists until
			// both bindings have values.
			if(values.Any(x => x == null || x == DependencyProperty.UnsetValue))
				return null;
			// values[0] must be the report diagram item and values[1] the selection model; the
			// component's underlying XR object is taken from the latter.
			var model = (XtraReportDiagramItem)values[0];
			var multiModel = (IMultiModel)values[1];
			return new PropertyEditorData { ReportModel = model, SelectedComponent = multiModel.GetUnderlyingXRObject<object>()};
		}
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
			// The converter works in one direction only.
			throw new NotSupportedException();
		}
	}
	public class PropertyEditorDataConverterExtension : MarkupExtension<PropertyEditorDataConverter> { }
}
