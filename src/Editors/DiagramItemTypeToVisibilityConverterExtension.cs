/*
 * Markup extension that hands XAML a new DiagramItemTypeToVisibilityConverter on each evaluation.
 */
using System;
using System.Windows;
using System.Windows.Markup;
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	public class DiagramItemTypeToVisibilityConverterExtension : MarkupExtension {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return new DiagramItemTypeToVisibilityConverter();
		}
	}
}
