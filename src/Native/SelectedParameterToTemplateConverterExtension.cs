/*
 * Picks the editor template for the selected report parameter. The bound multi-model is unwrapped
 * to its parameter, and that parameter's type and multi-value flag choose a template through the
 * template finder. The class is its own markup extension, and null or unset input gives null.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Editors;
using DevExpress.XtraReports.Parameters;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class SelectedParameterToTemplateConverterExtension : MarkupExtension, IValueConverter {
		#region IValueConverter Members
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			if(value == null || value == DependencyProperty.UnsetValue) return null;
			var iMultiModel = (IMultiModel)value;
			var reportParameter = iMultiModel.GetUnderlyingXRObject<Parameter>();
			// If no parameter underlies the selection, null means no template is applied.
			if(reportParameter == null) return null;
			return ParameterTemplateFinder.FindTemplate(reportParameter.Type, reportParameter.MultiValue);
		}
		public object ConvertBack(object value, Type targetTypes, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
		#endregion
		#region MarkupExtension Members
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return this;
		}
		#endregion
	}
}
