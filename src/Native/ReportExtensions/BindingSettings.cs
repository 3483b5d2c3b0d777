/*
 * The settings of one data binding as the property grid edits them: what the property is bound
 * to and the format string its value is shown with.
 */
using DevExpress.Mvvm;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions {
	public class BindingSettings : BindableBase {
		BindingData binding;
		string formatString;
		public BindingSettings(BindingData binding, string formatString) {
			this.binding = binding;
			this.formatString = formatString;
		}
		public BindingData Binding {
			get { return binding; }
			set { SetProperty(ref binding, value, "Binding"); }
		}
		public string FormatString {
			get { return formatString; }
			set { SetProperty(ref formatString, value, "FormatString"); }
		}
	}
}
