/*
 * Supplies XAML bindings with the command for a chart element node's default add action. It is a
 * one-way converter, and the markup extension lets XAML create it inline.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	using System;
	using System.Linq.Expressions;
	using System.Windows.Data;
	using System.Windows.Markup;
	using DevExpress.Mvvm;
	using DevExpress.Mvvm.Native;
	using DevExpress.Mvvm.POCO;
	using DevExpress.XtraCharts.Designer.Native;

	public class ChartDesignerAddCommandConverter : IValueConverter {
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			var chartElementNode = value as ChartElementNodeBase;
			return MayBe.With(chartElementNode, node => {
				if(!node.UseDefaultAddAction)
					return null;
				// The expression tree is only handed to GetCommand and never run, so its null
				// argument just lets the Add call compile.
				Expression<Action<ChartElementNodeBase>> expression = x => x.Add(null);
				return chartElementNode.GetCommand(expression);
			});
		}
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
	public class ChartDesignerAddCommandConverterExtension : MarkupExtension {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return new ChartDesignerAddCommandConverter();
		}
	}
}
