/*
 * Formats a paper name for display from three bound values: the name, a flag and extra text. With
 * the flag false the name comes back unchanged; with it true the text follows in parentheses, so
 * "A4", true, "x" gives "A4 (x)". Any unset value yields an empty string.
 */
using System;
using System.Linq;
using System.Windows.Data;
namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Utils {
	public class PaperKindToDisplayNameConverter : System.Windows.Markup.MarkupExtension, IMultiValueConverter {
		public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			if(values.Any(x => x == System.Windows.DependencyProperty.UnsetValue))
				return String.Empty;
			var isDifferent = (bool)values[1];
			if(!isDifferent)
				return values[0];
			return String.Format("{0} ({1})", values[0], values[2]);
		}
		object[] IMultiValueConverter.ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
			throw new System.NotSupportedException();
		}
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return this;
		}
	}
}
