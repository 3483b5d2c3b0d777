/*
 * XAML markup extension that returns a new AvailableEndBandConverter each time it is evaluated.
 */
using System;
using System.Windows.Markup;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class AvailableEndBandConverterExtension : MarkupExtension {
		#region MarkupExtension
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return new AvailableEndBandConverter();
		}
		#endregion
	}
}
