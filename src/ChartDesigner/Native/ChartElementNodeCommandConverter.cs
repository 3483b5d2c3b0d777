// Gives the chart structure tree's node commands (Add, Remove, ChangeVisibility, named by the converter parameter) to the tree's buttons and popups.
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	using System;
	using System.Windows.Data;
	using System.Windows.Markup;
	using DevExpress.Mvvm.POCO;

	public class ChartElementNodeCommandConverter : MarkupExtension, IValueConverter {
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			var node = value as ChartElementNodeBase;
			if(node == null)
				return null;
			switch((string)parameter) {
				case "Add": return node.GetCommand(x => x.Add(null));
				case "Remove": return node.GetCommand(x => x.Remove());
				case "ChangeVisibility": return node.GetCommand(x => x.ChangeVisibility());
				default: throw new NotSupportedException();
			}
		}
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotSupportedException();
		}
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return this;
		}
	}
}
