/*
 * XAML markup extension that returns a new AvailableChartAxisYConverter each time it is evaluated.
 */
using System;
using System.Windows.Markup;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class AvailableChartAxisYConverterExtension : MarkupExtension {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return new AvailableChartAxisYConverter();
		}
	}
}
