/*
 * Markup extensions that give every horizontal or vertical alignment except Stretch, as a lazily
 * evaluated LINQ sequence built on each call. A XAML list bound to it therefore offers only
 * positions that a picture can take.
 */
using System;
using System.Windows.Markup;
using System.Linq;
using System.Windows;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class WatermarkPictureHorizontalAlignmentExtension : MarkupExtension {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return Enum.GetValues(typeof(HorizontalAlignment)).Cast<HorizontalAlignment>().Except(new[] { HorizontalAlignment.Stretch });
		}
	}
	public class WatermarkPictureVerticalAlignmentExtension : MarkupExtension {
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return Enum.GetValues(typeof(VerticalAlignment)).Cast<VerticalAlignment>().Except(new[] { VerticalAlignment.Stretch });
		}
	}
}
