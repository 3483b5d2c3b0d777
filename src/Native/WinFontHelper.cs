/*
 * Converts text formatting between System.Drawing fonts and colours, WPF text properties and the
 * report engine's combined TextAlignment. Style flags pass through FontTraits in both directions.
 * Alignment is split into a WPF horizontal TextAlignment plus a VerticalAlignment, and joined
 * back. Font sizes move between points and pixels through GraphicsDpi.Pixel. Every method is
 * static and keeps no state.
 */
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Reports.UserDesigner.Wizard;
using DevExpress.Xpf.Utils;
using DevExpress.XtraPrinting;
using WinDrawing = System.Drawing;
using TextAlignment = System.Windows.TextAlignment;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public static class WinFontHelper {
		/// <summary>
		/// Starts from Regular, which is zero, and ORs in one flag per set trait. For example, bold
		/// plus underline gives Bold | Underline.
		/// </summary>
		public static WinDrawing::FontStyle GetFontStyle(FontTraits fontTraits) {
			WinDrawing::FontStyle fontStyle = WinDrawing::FontStyle.Regular;
			if(fontTraits.IsFontBold)
				fontStyle |= WinDrawing::FontStyle.Bold;
			if(fontTraits.IsFontItalic)
				fontStyle |= WinDrawing::FontStyle.Italic;
			if(fontTraits.IsFontStrikethrough)
				fontStyle |= WinDrawing::FontStyle.Strikeout;
			if(fontTraits.IsFontUnderline)
				fontStyle |= WinDrawing::FontStyle.Underline;
			return fontStyle;
		}
		/// <summary>
		/// Every trait is assigned, so a trait whose flag is absent is cleared, not left as it was.
		/// </summary>
		public static void SetFontStyle(FontTraits fontTraits, WinDrawing::FontStyle style) {
			fontTraits.IsFontBold = ((style & WinDrawing::FontStyle.Bold) != 0);
			fontTraits.IsFontItalic = ((style & WinDrawing::FontStyle.Italic) != 0);
			fontTraits.IsFontStrikethrough = ((style & WinDrawing::FontStyle.Strikeout) != 0);
			fontTraits.IsFontUnderline = ((style & WinDrawing::FontStyle.Underline) != 0);
		}
		/// <summary>
		/// Picks the column from the horizontal value, then the row from vAlignment. Top, Stretch
		/// and any other vertical value land in the Top row, and Justify or any unmatched
		/// horizontal value lands in the Justify column. For example, Right with Center gives
		/// MiddleRight.
		/// </summary>
		public static XtraPrinting.TextAlignment ConvertToXtraTextAlignment(TextAlignment hlignment, VerticalAlignment vAlignment) {
			XtraPrinting.TextAlignment textAlignment;
			switch(hlignment) {
				case TextAlignment.Center:
					switch(vAlignment) {
						case VerticalAlignment.Bottom:
							textAlignment = XtraPrinting.TextAlignment.BottomCenter;
							break;
						case VerticalAlignment.Center:
							textAlignment = XtraPrinting.TextAlignment.MiddleCenter;
							break;
						default:
							textAlignment = XtraPrinting.TextAlignment.TopCenter;
							break;
					}
					break;
				case TextAlignment.Right:
					switch(vAlignment) {
						case VerticalAlignment.Bottom:
							textAlignment = XtraPrinting.TextAlignment.BottomRight;
							break;
						case VerticalAlignment.Center:
							textAlignment = XtraPrinting.TextAlignment.MiddleRight;
							break;
						default:
							textAlignment = XtraPrinting.TextAlignment.TopRight;
							break;
					}
					break;
				case TextAlignment.Left:
					switch(vAlignment) {
						case VerticalAlignment.Bottom:
							textAlignment = XtraPrinting.TextAlignment.BottomLeft;
							break;
						case VerticalAlignment.Center:
							textAlignment = XtraPrinting.TextAlignment.MiddleLeft;
							break;
						default:
							textAlignment = XtraPrinting.TextAlignment.TopLeft;
							break;
					}
					break;
				default:
					switch(vAlignment) {
						case VerticalAlignment.Bottom:
							textAlignment = XtraPrinting.TextAlignment.BottomJustify;
							break;
						case VerticalAlignment.Center:
							textAlignment = XtraPrinting.TextAlignment.MiddleJustify;
							break;
						default:
							textAlignment = XtraPrinting.TextAlignment.TopJustify;
							break;
					}
					break;
			}
			return textAlignment;
		}
		/// <summary>
		/// Drops the vertical part. Any value outside the Center, Right and Left columns, such as
		/// the Justify values, maps to Justify.
		/// </summary>
		public static TextAlignment ConvertToTextAlignment(XtraPrinting.TextAlignment alignment) {
			switch(alignment) {
				case XtraPrinting.TextAlignment.BottomCenter:
				case XtraPrinting.TextAlignment.MiddleCenter:
				case XtraPrinting.TextAlignment.TopCenter:
					return TextAlignment.Center;
				case XtraPrinting.TextAlignment.BottomRight:
				case XtraPrinting.TextAlignment.MiddleRight:
				case XtraPrinting.TextAlignment.TopRight:
					return TextAlignment.Right;
				case XtraPrinting.TextAlignment.BottomLeft:
				case XtraPrinting.TextAlignment.MiddleLeft:
				case XtraPrinting.TextAlignment.TopLeft:
					return TextAlignment.Left;
				default:
					return TextAlignment.Justify;
			}
		}
		/// <summary>
		/// Drops the horizontal part, and Top values and anything unmatched map to Top. Used with
		/// ConvertToTextAlignment, this undoes ConvertToXtraTextAlignment for Top, Center and
		/// Bottom inputs.
		/// </summary>
		public static VerticalAlignment ConvertToVerticalAlignment(XtraPrinting.TextAlignment alignment) {
			switch(alignment) {
				case XtraPrinting.TextAlignment.MiddleCenter:
				case XtraPrinting.TextAlignment.MiddleRight:
				case XtraPrinting.TextAlignment.MiddleLeft:
				case XtraPrinting.TextAlignment.MiddleJustify:
					return VerticalAlignment.Center;
				case XtraPrinting.TextAlignment.BottomCenter:
				case XtraPrinting.TextAlignment.BottomRight:
				case XtraPrinting.TextAlignment.BottomLeft:
				case XtraPrinting.TextAlignment.BottomJustify:
					return VerticalAlignment.Bottom;
				default:
					return VerticalAlignment.Top;
			}
		}
		/// <summary>
		/// Alpha is copied too, so transparency carries over. Each call creates a new brush.
		/// </summary>
		public static global::System.Windows.Media.Brush ColorToBrush(WinDrawing::Color color) {
			return new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B));
		}
		public static global::System.Windows.Media.Color ColorToColor(WinDrawing::Color color) {
			return System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B);
		}
		/// <summary>
		/// Only the Bold flag is read, so the result is always either Regular or Bold.
		/// </summary>
		public static FontWeight FontToFontWeight(WinDrawing.Font font) {
			return (((font.Style & WinDrawing::FontStyle.Bold) == 0) ? FontWeights.Regular : FontWeights.Bold);
		}
		public static FontStyle FontToFontStyle(WinDrawing.Font font) {
			return (((font.Style & WinDrawing::FontStyle.Italic) == 0) ? FontStyles.Normal : FontStyles.Italic);
		}
		/// <summary>
		/// Returns null when neither flag is set. With both flags set, it builds a new collection
		/// holding the strikethrough entries followed by the underline entries.
		/// </summary>
		public static TextDecorationCollection FontToTextDecorations(WinDrawing.Font font) {
			bool underline = ((font.Style & WinDrawing::FontStyle.Underline) != 0);
			bool strikeThough = ((font.Style & WinDrawing::FontStyle.Strikeout) != 0);
			if(underline && strikeThough)
				return new TextDecorationCollection(TextDecorations.Strikethrough.Concat(TextDecorations.Underline));
			if(underline)
				return TextDecorations.Underline;
			if(strikeThough)
				return TextDecorations.Strikethrough;
			return null;
		}
		/// <summary>
		/// Only the family name carries over; size and style come from the other helpers.
		/// </summary>
		public static FontFamily FontToFontFamily(WinDrawing.Font font) {
			return new FontFamily(font.FontFamily.Name);
		}
		/// <summary>
		/// A point is 1/72 inch. For example, with a Pixel value of 96, 12 points gives 12 * 96 /
		/// 72 = 16 pixels.
		/// </summary>
		public static double FontSizeInPointsToPixels(float sizeInPoints) {
			return sizeInPoints * GraphicsDpi.Pixel / 72;
		}
		/// <summary>
		/// This is the inverse of FontSizeInPointsToPixels, computed in float precision, so a round
		/// trip can differ slightly.
		/// </summary>
		public static float FontSizeInPixelsToPoints(double sizeInPixels) {
			return (float)sizeInPixels * 72 / GraphicsDpi.Pixel;
		}
		/// <summary>
		/// Sets or clears one flag and leaves the others unchanged. For example, false with Italic
		/// on Bold | Italic gives Bold.
		/// </summary>
		public static WinDrawing::FontStyle ConvertToFontStyle(bool fontStyleFlagState, WinDrawing::FontStyle fontStyleFlag, WinDrawing::FontStyle baseFontStyle) {
			WinDrawing::FontStyle result = baseFontStyle;
			if(fontStyleFlagState)
				result = result | fontStyleFlag;
			else
				result = result & ~fontStyleFlag;
			return result;
		}
	}
}
