/*
 * Decides the visibility of an element tied to a diagram item from three bound values: an enabled
 * flag, a mouse-over flag and the item itself.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Xpf.Diagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class MouseOverToVisibilityConverter : MarkupExtension, IMultiValueConverter {
		public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// Any null or unset value hides the element; otherwise the values must arrive as bool,
			// bool, DiagramItem in that order, or the casts throw.
			if(values.Any(x => x == null || x == DependencyProperty.UnsetValue)) return Visibility.Hidden;
			bool enabled = (bool)values[0];
			bool isMouseOver = (bool)values[1];
			DiagramItem diagramItem = (DiagramItem)values[2];
			// Visible only for an unselected item that is enabled or hovered; a selected, hovered
			// item stays hidden, and Hidden keeps its layout space.
			return !diagramItem.IsSelected && (enabled || isMouseOver) ? Visibility.Visible : Visibility.Hidden;
		}
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotSupportedException();
		}
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return this;
		}
	}
}
