/*
 * Markup extension that produces a new WidthToThicknessConverter each time XAML evaluates it.
 */
using System;
using System.Windows;
using System.Windows.Markup;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Mvvm.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class WidthToThicknessConverterExtension : MarkupExtension {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return new WidthToThicknessConverter();
		}
	}
}
