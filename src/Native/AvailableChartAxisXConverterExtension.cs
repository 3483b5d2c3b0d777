/*
 * XAML markup extension that returns a new AvailableChartAxisXConverter each time it is evaluated.
 */
using System;
using System.Windows.Markup;
using DevExpress.Xpf.Reports.UserDesigner.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class AvailableChartAxisXConverterExtension : MarkupExtension {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return new AvailableChartAxisXConverter();
		}
	}
}
