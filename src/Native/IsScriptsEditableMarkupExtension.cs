/*
 * Reports whether script editing is allowed, and the bound value is ignored. Editing is allowed
 * unless a global script permission manager exists and its execution mode is Deny. The class is
 * both the markup extension and the converter.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.XtraReports.Security;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class IsScriptsEditableMarkupExtension: MarkupExtension, IValueConverter {
		/// <summary>
		/// Read again on each call, so it reflects the global manager as it is at conversion time.
		/// </summary>
		public static bool Value { get { return ScriptPermissionManager.GlobalInstance == null || ScriptPermissionManager.GlobalInstance.ScriptExecutionMode != ExecutionMode.Deny; } }
		#region IValueConverter Members
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			return Value;
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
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
