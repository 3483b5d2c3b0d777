/*
 * Enables a context menu item only when the selection holds exactly one diagram item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Diagram.Core;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class SelectedItemsToContextMenuItemIsEnabledConverter : IValueConverter {
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			var diagramItems = value as IEnumerable<IDiagramItem>;
			// Null or a value that is not a sequence of IDiagramItem disables the item.
			if(diagramItems == null) return false;
			// Count() enumerates the whole sequence; for example, two selected items give false,
			// as does an empty selection.
			return diagramItems.Count() == 1;
		}
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
	public class SelectedItemsToContextMenuItemIsEnabledConverterExtension : MarkupExtension {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return new SelectedItemsToContextMenuItemIsEnabledConverter();
		}
	}
}
