/*
 * Turns an office theme into what the report manager's wizard shows and applies: the shades of
 * the theme's colors for the theme's preview, and the report styles painted in the theme's colors
 * and written in its heading and body typefaces; odd detail rows are banded with a tint of the first accent.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DevExpress.XtraReports.UI;
using DevExpress.XtraRichEdit.Model;

namespace DevExpress.Xpf.Reports.UserDesigner.Extensions {
	static class OfficeThemesConverter {
		public static IEnumerable<System.Windows.Media.Color> MakeShades(OfficeThemeColors colors) {
			return new[] { colors.Dark1, colors.Light1, colors.Accent1, colors.Accent2 }
				.Select(x => System.Windows.Media.Color.FromArgb(x.A, x.R, x.G, x.B)).ToList();
		}
		public static void ConvertTheme(object documentModel, OfficeThemeColors colors, OfficeThemeFonts fonts, ReportStyles styles) {
			foreach(XRControlStyle style in new[] { styles.Header, styles.Footer })
				Paint(style, colors.Accent1, colors.Light1, fonts.MajorFont);
			foreach(XRControlStyle style in new[] { styles.GroupHeader, styles.GroupFooter })
				Paint(style, colors.Accent2, colors.Light1, fonts.MajorFont);
			Paint(styles.DetailEven, colors.Light1, colors.Dark1, fonts.MinorFont);
			// Odd rows are banded with a light tint of the first accent.
			Color band = Color.FromArgb((colors.Accent1.R + 4 * colors.Light1.R) / 5, (colors.Accent1.G + 4 * colors.Light1.G) / 5, (colors.Accent1.B + 4 * colors.Light1.B) / 5);
			Paint(styles.DetailOdd, band, colors.Dark1, fonts.MinorFont);
		}
		static void Paint(XRControlStyle style, Color backColor, Color foreColor, string fontFamily) {
			style.BackColor = backColor;
			style.ForeColor = foreColor;
			style.Font = new Font(fontFamily, (style.Font ?? XRControlStyle.DefaultFont).Size);
		}
	}
}
