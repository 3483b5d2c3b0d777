/*
 * These converters compare the bound document view kind with the view kind given as the converter
 * parameter. One yields Visibility and the other a bool, so an element appears or is checked only
 * in its own mode. Each converter is also a markup extension that returns itself, so XAML can use
 * it inline without declaring a resource.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class ViewKindToVisibilityConverter : MarkupExtension, IValueConverter {
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// Both unboxing casts throw if the value or the parameter is null or not a
			// ReportDesignerDocumentViewKind.
			ReportDesignerDocumentViewKind docViewKind = (ReportDesignerDocumentViewKind)value;
			ReportDesignerDocumentViewKind viewKind = (ReportDesignerDocumentViewKind)parameter;
			// A mismatch collapses the element, so it takes no layout space, rather than merely
			// hiding it.
			return docViewKind == viewKind ? Visibility.Visible : Visibility.Collapsed;
		}
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotSupportedException();
		}
		public override object ProvideValue(IServiceProvider serviceProvider) { return this; }
	}
	public class ViewKindToBooleanConverter : MarkupExtension, IValueConverter {
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			ReportDesignerDocumentViewKind docViewKind = (ReportDesignerDocumentViewKind)value;
			ReportDesignerDocumentViewKind viewKind = (ReportDesignerDocumentViewKind)parameter;
			return docViewKind == viewKind;
		}
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// With no target type, null is returned and nothing is cast.
			if (targetType == null)
				return null;
			bool boolValue = (bool)value;
			ReportDesignerDocumentViewKind viewKind = (ReportDesignerDocumentViewKind)parameter;
			object docViewKind = null;
			// Checked gives the parameter's view kind for the binding to write back. Unchecked
			// gives null.
			return boolValue ? viewKind : docViewKind;
		}
		public override object ProvideValue(IServiceProvider serviceProvider) { return this; }
	}
}
