/*
 * Holds three fixed lookup tables for Office-style theming: 20 OfficeTheme values, 20
 * OfficeThemeColors values and 24 OfficeThemeFonts values. The class is static with no methods, so
 * callers read the public array fields directly. Because it has no access modifier, it is internal
 * to its assembly. Each array is built once by its static initializer, and nothing in this class
 * links an entry in one array to the entry at the same index in another.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Extensions {
using DevExpress.Office.History;
using DevExpress.Office.Model;
using DevExpress.XtraRichEdit.Model;
using Microsoft.Win32;

	static class OfficeThemeRepository {
		/// <summary>
		/// Themes in alphabetical order; index 0 is Apex and index 19 is Verve.
		/// </summary>
		public static OfficeTheme[] Themes = new OfficeTheme[] {
			OfficeTheme.Apex, OfficeTheme.Civic, OfficeTheme.Concourse, OfficeTheme.Equity, OfficeTheme.Flow,
			OfficeTheme.Foundry, OfficeTheme.Grid, OfficeTheme.Median, OfficeTheme.Metropolitan, OfficeTheme.Module,
			OfficeTheme.Office, OfficeTheme.Opulent, OfficeTheme.Oriel, OfficeTheme.Origin, OfficeTheme.Paper,
			OfficeTheme.Solstice, OfficeTheme.Technic, OfficeTheme.Trek, OfficeTheme.Urban, OfficeTheme.Verve };
		/// <summary>
		/// Colour schemes are not sorted by name: index 0 is Violet, index 7 is Office and index 19
		/// is Blue2.
		/// </summary>
		public static OfficeThemeColors[] Colors = new OfficeThemeColors[] {
			OfficeThemeColors.Violet, OfficeThemeColors.Red, OfficeThemeColors.Orange, OfficeThemeColors.Green,
			OfficeThemeColors.Blue, OfficeThemeColors.Teal, OfficeThemeColors.Yellow, OfficeThemeColors.Office, 
			OfficeThemeColors.Grayscale, OfficeThemeColors.Marquee, OfficeThemeColors.BlueWarm, OfficeThemeColors.BlueGreen,
			OfficeThemeColors.GreenYellow, OfficeThemeColors.YellowOrange, OfficeThemeColors.OrangeOrange, OfficeThemeColors.OrangeRed,
			OfficeThemeColors.RedViolet, OfficeThemeColors.Paper, OfficeThemeColors.Aspect, OfficeThemeColors.Blue2 };
		/// <summary>
		/// Font schemes start with Office at index 0 and end with Traditional at index 23, four
		/// more entries than either of the other arrays.
		/// </summary>
		public static OfficeThemeFonts[] Fonts = new OfficeThemeFonts[] {
			OfficeThemeFonts.Office, OfficeThemeFonts.Arial, OfficeThemeFonts.Corbel, OfficeThemeFonts.Calibri,
			OfficeThemeFonts.Cambria, OfficeThemeFonts.Candara, OfficeThemeFonts.CenturyGothic, OfficeThemeFonts.Constantia,
			OfficeThemeFonts.Franklin, OfficeThemeFonts.Garamond, OfficeThemeFonts.Georgia, OfficeThemeFonts.Goudy,
			OfficeThemeFonts.Lucida, OfficeThemeFonts.Tahoma, OfficeThemeFonts.Times, OfficeThemeFonts.Trebuchet,
			OfficeThemeFonts.Verdana, OfficeThemeFonts.Essential, OfficeThemeFonts.Adjacency, OfficeThemeFonts.Opulent,
			OfficeThemeFonts.DidotCentennial, OfficeThemeFonts.Formlette, OfficeThemeFonts.Presidio, OfficeThemeFonts.Traditional };
	}
}
