/*
 * Markup extension that returns a new DrawingColorToMediaBrushConverter each time it is evaluated,
 * so bindings can declare the converter inline.
 */
using System;
using System.Windows.Markup;
using System.Windows.Interop;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Mvvm.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class DrawingColorToMediaBrushConverterExtension : MarkupExtension {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return new DrawingColorToMediaBrushConverter();
		}
	}
}
