/*
 * One-way converter that tells whether an EditableDataObject holds a non-null Value, plus a markup
 * extension that creates it inline in XAML.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Editors;
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	public class EditableDataObjectValueToBooleanConverter : IValueConverter {
		public object Convert(object value, Type targetType,
			object parameter, System.Globalization.CultureInfo culture) {
			// Null, or any value that is not an EditableDataObject, converts to false.
			return (value as EditableDataObject).Return(x => x.Value != null, () => false);
		}
		public object ConvertBack(object value, Type targetType,
			object parameter, System.Globalization.CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
	public class EditableDataObjectValueToBooleanConverterExtension : MarkupExtension {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return new EditableDataObjectValueToBooleanConverter();
		}
	}
}
