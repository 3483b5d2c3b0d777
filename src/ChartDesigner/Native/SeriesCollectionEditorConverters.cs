/*
 * Two XAML markup extensions for the series collection editor. Each takes no settings and returns
 * a new instance of its converter on every ProvideValue call.
 */
using System;
using System.Windows;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	using DevExpress.XtraCharts;
	using DevExpress.Xpf.LayoutControl.Native;
	public class SeriesEditorIsEnabledConverterExtension: System.Windows.Markup.MarkupExtension {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return new SeriesEditorIsEnabledConverter();
		}
	}
	public class SeriesEditorAddNewItemPositionConverterExtension: System.Windows.Markup.MarkupExtension {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return new SeriesEditorAddNewItemPositionConverter();
		}
	}
}
