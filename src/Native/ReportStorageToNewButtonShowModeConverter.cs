/*
 * Decides where the New button appears from the bound report storage. The class serves as its own
 * markup extension.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Internal;
using DevExpress.Xpf.Core;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class ReportStorageToNewButtonShowModeConverter : MarkupExtension, IValueConverter {
		static ReportStorageToNewButtonShowModeConverter() {
			// The default starts as the tab panel; because it is static, changing it affects every
			// instance.
			DefaultNewButtonShowMode = NewButtonShowMode.InTabPanel;
		}
		public static NewButtonShowMode DefaultNewButtonShowMode { get; set; }
		#region IValueConverter Members
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			var storage = value as IReportStorage;
			// A null or non-storage value takes the false fallback, so the result is nowhere. A
			// storage that can create new reports gets the current default mode.
			return MayBe.Return(storage, x => x.CanCreateNew(), () => false) ? DefaultNewButtonShowMode : NewButtonShowMode.NoWhere;
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new System.NotSupportedException();
		}
		#endregion
		#region MarkupExtension Members
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return this;
		}
		#endregion
	}
}
