/*
 * Turns a diagram control into a flag that is true when fewer than two items are selected, so zero
 * or one selection enables the bound editor. Conversion is one-way, and the markup extension gives
 * XAML a fresh converter.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Xpf.Diagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class IsEnableEditorMultiSelectionConverter: IValueConverter {
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			// The direct cast throws for a null or non-diagram value instead of returning a
			// default.
			DiagramControl diagramControl = (DiagramControl)value;
			return diagramControl.SelectedItems.Count < 2;
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
	public class IsEnableEditorMultiSelectionConverterExtension : MarkupExtension {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return new IsEnableEditorMultiSelectionConverter();
		}
	}
}
