/*
 * XAML markup extension that returns a new AvailableSubreportParametersConverter each time it is
 * evaluated.
 */
using System;
using System.Windows.Markup;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class AvailableSubreportParametersConverterExtension : MarkupExtension {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return new AvailableSubreportParametersConverter();
		}
	}
}
