/*
 * Markup extension that returns a new TextAlignmentToVerticalAlignmentConverter whenever XAML
 * evaluates it inline.
 */
using System;
using System.Windows;
using System.Windows.Markup;
using DevExpress.Data.Internal;
using DevExpress.XtraPrinting;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class TextAlignmentToVerticalAlignmentConverterExtension : MarkupExtension {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return new TextAlignmentToVerticalAlignmentConverter();
		}
	}
}
