/*
 * Converts a field-list node to the context-menu template that ContextMenuTemplateFinder picks for
 * it. A null node gives null, and converting back throws.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.FieldList.Native {
	using System;
	using System.Globalization;
	using System.Windows.Data;
	using DevExpress.Xpf.Reports.UserDesigner.Native;

	public class FieldListNodeToContextMenuTemplateConverter : IValueConverter {
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			FieldListNodeBase fieldListNode = (FieldListNodeBase) value;
			if (fieldListNode == null)
				return null;
			return ContextMenuTemplateFinder.FindByFieldListNode(fieldListNode);
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
}
