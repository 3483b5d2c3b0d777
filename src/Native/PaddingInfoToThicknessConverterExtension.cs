/*
 * Markup extension that creates a new PaddingInfoToThicknessConverter each time XAML evaluates it.
 */
using System;
using System.Windows;
using System.Windows.Markup;
using DevExpress.XtraPrinting;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class PaddingInfoToThicknessConverterExtension : MarkupExtension {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return new PaddingInfoToThicknessConverter();
		}
	}
}
