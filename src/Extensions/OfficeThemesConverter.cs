/*
 * Turns an office theme into what the report manager's wizard shows and applies: the shades of
 * the theme's colors for the theme's preview, and the report styles painted in the theme's colors
 * and written in its font.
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
				Paint(style, colors.Accent1, colors.Light1, fonts);
			foreach(XRControlStyle style in new[] { styles.GroupHeader, styles.GroupFooter })
				Paint(style, colors.Accent2, colors.Light1, fonts);
			Paint(styles.DetailEven, colors.Light1, colors.Dark1, fonts);
			Paint(styles.DetailOdd, colors.Light1, colors.Dark1, fonts);
		}
		static void Paint(XRControlStyle style, Color backColor, Color foreColor, OfficeThemeFonts fonts) {
			style.BackColor = backColor;
			style.ForeColor = foreColor;
			style.Font = new Font(fonts.Name, (style.Font ?? XRControlStyle.DefaultFont).Size);
		}
	}
}
