/*
 * Shows a parameter type's display name by delegating to the registrator. A value that is not a
 * Type becomes null, which the registrator returns as null. Converting back is unsupported.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Xpf.Reports.UserDesigner;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class ParameterTypeDisplayNameConverter : IValueConverter {
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			Type type = value as Type;
			return ParameterTypeRegistrator.GetDisplayName(type);
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
	public class ParameterTypeDisplayNameConverterExtension : MarkupExtension {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return new ParameterTypeDisplayNameConverter();
		}
	}
}
