/*
 * Multi-value converter that builds an AddMethodCommandArgument from a bound element's multi-model
 * and a method template name; it also acts as its own markup extension.
 */
using System;
using System.Linq;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Reports.UserDesigner.Editors;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class AddMethodCommandArgumentConverter : MarkupExtension, IMultiValueConverter {
		/// <summary>
		/// Returns null while any bound value is null or unset, and also when the underlying report
		/// object is not IScriptable. values[0] must be the multi-model and values[1] the template
		/// name.
		/// </summary>
		public virtual object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
			if(values.Any(x => x == null || x == System.Windows.DependencyProperty.UnsetValue))
				return null;
			IRaisePropertyChangedMultiModel multiModel = (IRaisePropertyChangedMultiModel)values[0];
			IScriptable component = multiModel.GetUnderlyingXRObject<IScriptable>();
			if(component == null)
				return null;
			string methodTemplateName = (string)values[1];
			return new AddMethodCommandArgument(component, methodTemplateName, multiModel);
		}
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
		/// <summary>
		/// Returns this instance, so the XAML use is the converter object itself.
		/// </summary>
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return this;
		}
	}
}
