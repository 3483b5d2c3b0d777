/*
 * Merges two bindings, the report model and the selection's multi-model, into property editor
 * data. The selected component is the item underlying the selection. If either value is null or
 * still unset, the result is null, so the editor gets no data until both bindings resolve.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Reports.UserDesigner.Editors;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class ReportModelAndSelectedItemConverter : IMultiValueConverter {
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
			if(values.Any(x => x == null || x == DependencyProperty.UnsetValue))
				return null;
			// Binding order matters: values[0] must be the report item and values[1] the
			// multi-model, or the casts throw.
			var reportModel = (XtraReportDiagramItem)values[0];
			var multiModel = (IMultiModel)values[1];
			return new PropertyEditorData { ReportModel = reportModel, SelectedComponent = multiModel.GetUnderlyingItem() };
		}
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
	public class ReportModelAndSelectedItemConverterExtension : MarkupExtension {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return new ReportModelAndSelectedItemConverter();
		}
	}
}
