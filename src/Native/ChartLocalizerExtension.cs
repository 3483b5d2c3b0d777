/*
 * Returns the localized chart string for StringId once, at the time XAML reads the extension.
 */
using System;
using System.Windows.Markup;
using DevExpress.XtraCharts.Localization;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class ChartLocalizerExtension : MarkupExtension {
		public ChartStringId StringId { get; set; }
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return ChartLocalizer.GetString(StringId);
		}
	}
}
