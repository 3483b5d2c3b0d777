/*
 * Holds read-only font settings, all fixed at construction; the family is created from the given
 * font name, while color, size, style and weight are stored as passed.
 */
using System.Windows;
using System.Windows.Media;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Pages {
	public class FontOptionsViewModel {
		public FontWeight FontWeight { get; private set; }
		public FontStyle FontStyle { get; private set; }
		public FontFamily FontFamily { get; private set; }
		public double FontSize { get; private set; }
		public Color FontColor { get; private set; }

		public FontOptionsViewModel(string fontName, Color color, double fontSize, FontStyle style, FontWeight weight) {
			FontFamily = new FontFamily(fontName);
			FontColor = color;
			FontSize = fontSize;
			FontStyle = style;
			FontWeight = weight;
		}
	}

}
