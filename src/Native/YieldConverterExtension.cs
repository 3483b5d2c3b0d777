/*
 * Creates a new YieldConverter on every use, passing along the UseEnumerableConverter flag set in
 * XAML.
 */
using System;
using System.Windows.Markup;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class YieldConverterExtension : MarkupExtension {
		public bool UseEnumerableConverter { get; set; }
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return new YieldConverter() { UseEnumerableConverter = UseEnumerableConverter };
		}
	}
}
