/*
 * Supplies the names of script methods that are compatible with the selected scriptable report
 * element. The class is both a multi-value converter and a markup extension that returns itself.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Reports.UserDesigner.Editors;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class AvailableScriptMethodsItemsSourceConverter : MarkupExtension, IMultiValueConverter {
		#region IMultiValueConverter Members
		public virtual object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// Expects the scripting model, the selection model and a default method name, in that
			// order. Any null or unset value gives null, and a value of the wrong type throws at
			// its cast.
			if(values.Any(x => x == null || x == DependencyProperty.UnsetValue))
				return null;
			ScriptingModel model = (ScriptingModel)values[0];
			IMultiModel multiModel = (IMultiModel)values[1];
			IScriptable scriptable = multiModel.GetUnderlyingXRObject<IScriptable>();
			// A selection without a scriptable object has no methods to offer.
			if(scriptable == null)
				return null;
			string defaultName = (string)values[2];
			return model.GetCompatibleMethodsNames(scriptable, defaultName);
		}
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotSupportedException();
		}
		#endregion
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return this;
		}
	}
}
