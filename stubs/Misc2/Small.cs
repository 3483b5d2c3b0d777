// Plain stand-in for the framework's small namespaces (sparklines, editors' range, export helpers, office themes), written from the library's calls.
using System;

namespace DevExpress.Sparkline {
    public enum SparklineViewType { Line, Area, Bar, WinLoss }
    public abstract class SparklineViewBase {
        public abstract SparklineViewType Type { get; }
        /// <summary>
        /// Copies nothing in this stub: the body is empty, so a view that calls Assign keeps its
        /// own settings. In the library, Assign takes over the settings of the given view.
        /// </summary>
        public virtual void Assign(SparklineViewBase view) { }
        public static SparklineViewBase CreateView(SparklineViewType viewType) {
            switch(viewType) {
                case SparklineViewType.Area: return new AreaSparklineView();
                case SparklineViewType.Bar: return new BarSparklineView();
                case SparklineViewType.WinLoss: return new WinLossSparklineView();
                default: return new LineSparklineView();
            }
        }
    }
    public class LineSparklineView : SparklineViewBase { public override SparklineViewType Type { get { return SparklineViewType.Line; } } }
    public class AreaSparklineView : LineSparklineView { public override SparklineViewType Type { get { return SparklineViewType.Area; } } }
    public class BarSparklineView : SparklineViewBase { public override SparklineViewType Type { get { return SparklineViewType.Bar; } } }
    public class WinLossSparklineView : SparklineViewBase { public override SparklineViewType Type { get { return SparklineViewType.WinLoss; } } }
}

namespace DevExpress.XtraEditors {
    public class RangeControlRange {
        public RangeControlRange() { }
        public RangeControlRange(object minimum, object maximum) { Minimum = minimum; Maximum = maximum; }
        public object Minimum { get; set; }
        public object Maximum { get; set; }
    }
}

namespace DevExpress.XtraExport.Helpers {
    public partial interface IGridViewFactory<TCol, TRow> {
        object GetDataSource();
        string GetDataMember();
    }
}

namespace DevExpress.XtraRichEdit.Model {
    public class OfficeThemeColors {
        public OfficeThemeColors(string name) { Name = name; }
        public OfficeThemeColors(string name, int dark1, int light1, int accent1, int accent2) : this(name) {
            Dark1 = System.Drawing.Color.FromArgb(255, System.Drawing.Color.FromArgb(dark1)); Light1 = System.Drawing.Color.FromArgb(255, System.Drawing.Color.FromArgb(light1));
            Accent1 = System.Drawing.Color.FromArgb(255, System.Drawing.Color.FromArgb(accent1)); Accent2 = System.Drawing.Color.FromArgb(255, System.Drawing.Color.FromArgb(accent2));
        }
        public string Name { get; private set; }
        public System.Drawing.Color Dark1 { get; set; }
        public System.Drawing.Color Light1 { get; set; }
        public System.Drawing.Color Accent1 { get; set; }
        public System.Drawing.Color Accent2 { get; set; }
        /// <summary>
        /// Each of these predefined colour sets is built from its name alone, so Dark1, Light1,
        /// Accent1 and Accent2 all stay Color.Empty in this stub. In the library, the predefined
        /// sets carry the theme's actual colours. Only sets made with the five-argument
        /// constructor, as OfficeTheme does below, hold real colours here.
        /// </summary>
        public static readonly OfficeThemeColors Violet = new OfficeThemeColors("Violet");
        public static readonly OfficeThemeColors Red = new OfficeThemeColors("Red");
        public static readonly OfficeThemeColors Orange = new OfficeThemeColors("Orange");
        public static readonly OfficeThemeColors Green = new OfficeThemeColors("Green");
        public static readonly OfficeThemeColors Blue = new OfficeThemeColors("Blue");
        public static readonly OfficeThemeColors Teal = new OfficeThemeColors("Teal");
        public static readonly OfficeThemeColors Yellow = new OfficeThemeColors("Yellow");
        public static readonly OfficeThemeColors Office = new OfficeThemeColors("Office");
        public static readonly OfficeThemeColors Grayscale = new OfficeThemeColors("Grayscale");
        public static readonly OfficeThemeColors Marquee = new OfficeThemeColors("Marquee");
        public static readonly OfficeThemeColors BlueWarm = new OfficeThemeColors("BlueWarm");
        public static readonly OfficeThemeColors BlueGreen = new OfficeThemeColors("BlueGreen");
        public static readonly OfficeThemeColors GreenYellow = new OfficeThemeColors("GreenYellow");
        public static readonly OfficeThemeColors YellowOrange = new OfficeThemeColors("YellowOrange");
        public static readonly OfficeThemeColors OrangeOrange = new OfficeThemeColors("OrangeOrange");
        public static readonly OfficeThemeColors OrangeRed = new OfficeThemeColors("OrangeRed");
        public static readonly OfficeThemeColors RedViolet = new OfficeThemeColors("RedViolet");
        public static readonly OfficeThemeColors Paper = new OfficeThemeColors("Paper");
        public static readonly OfficeThemeColors Aspect = new OfficeThemeColors("Aspect");
        public static readonly OfficeThemeColors Blue2 = new OfficeThemeColors("Blue2");
    }
    public class OfficeThemeFonts {
        public OfficeThemeFonts(string name) { Name = name; }
        public OfficeThemeFonts(string name, string majorFont, string minorFont) : this(name) { MajorFont = majorFont; MinorFont = minorFont; }
        public string Name { get; private set; }
        // The typefaces of headings and of body text.
        public string MajorFont { get; private set; }
        public string MinorFont { get; private set; }
        /// <summary>
        /// These predefined font sets are built from their name alone, so MajorFont and MinorFont
        /// stay null in this stub. In the library, the predefined sets name their heading and body
        /// typefaces. Only sets made with the three-argument constructor, as OfficeTheme does
        /// below, hold typeface names here.
        /// </summary>
        public static readonly OfficeThemeFonts Office = new OfficeThemeFonts("Office");
        public static readonly OfficeThemeFonts Arial = new OfficeThemeFonts("Arial");
        public static readonly OfficeThemeFonts Corbel = new OfficeThemeFonts("Corbel");
        public static readonly OfficeThemeFonts Calibri = new OfficeThemeFonts("Calibri");
        public static readonly OfficeThemeFonts Cambria = new OfficeThemeFonts("Cambria");
        public static readonly OfficeThemeFonts Candara = new OfficeThemeFonts("Candara");
        public static readonly OfficeThemeFonts CenturyGothic = new OfficeThemeFonts("CenturyGothic");
        public static readonly OfficeThemeFonts Constantia = new OfficeThemeFonts("Constantia");
        public static readonly OfficeThemeFonts Franklin = new OfficeThemeFonts("Franklin");
        public static readonly OfficeThemeFonts Garamond = new OfficeThemeFonts("Garamond");
        public static readonly OfficeThemeFonts Georgia = new OfficeThemeFonts("Georgia");
        public static readonly OfficeThemeFonts Goudy = new OfficeThemeFonts("Goudy");
        public static readonly OfficeThemeFonts Lucida = new OfficeThemeFonts("Lucida");
        public static readonly OfficeThemeFonts Tahoma = new OfficeThemeFonts("Tahoma");
        public static readonly OfficeThemeFonts Times = new OfficeThemeFonts("Times");
        public static readonly OfficeThemeFonts Trebuchet = new OfficeThemeFonts("Trebuchet");
        public static readonly OfficeThemeFonts Verdana = new OfficeThemeFonts("Verdana");
        public static readonly OfficeThemeFonts Essential = new OfficeThemeFonts("Essential");
        public static readonly OfficeThemeFonts Adjacency = new OfficeThemeFonts("Adjacency");
        public static readonly OfficeThemeFonts Opulent = new OfficeThemeFonts("Opulent");
        public static readonly OfficeThemeFonts DidotCentennial = new OfficeThemeFonts("DidotCentennial");
        public static readonly OfficeThemeFonts Formlette = new OfficeThemeFonts("Formlette");
        public static readonly OfficeThemeFonts Presidio = new OfficeThemeFonts("Presidio");
        public static readonly OfficeThemeFonts Traditional = new OfficeThemeFonts("Traditional");
    }
    // The built-in themes with the colours (dark 1, light 1, accents 1 and 2) and the heading and body typefaces Office gives them.
    public class OfficeTheme {
        public OfficeTheme(string name, OfficeThemeColors colors, OfficeThemeFonts fonts) { Name = name; Colors = colors; Fonts = fonts; }
        public string Name { get; private set; }
        public OfficeThemeColors Colors { get; private set; }
        public OfficeThemeFonts Fonts { get; private set; }
        public static readonly OfficeTheme Apex = new OfficeTheme("Apex", new OfficeThemeColors("Apex", 0x000000, 0xFFFFFF, 0xCEB966, 0x9CB084), new OfficeThemeFonts("Apex", "Lucida Sans", "Book Antiqua"));
        public static readonly OfficeTheme Civic = new OfficeTheme("Civic", new OfficeThemeColors("Civic", 0x000000, 0xFFFFFF, 0xD16349, 0xCCB400), new OfficeThemeFonts("Civic", "Georgia", "Georgia"));
        public static readonly OfficeTheme Concourse = new OfficeTheme("Concourse", new OfficeThemeColors("Concourse", 0x000000, 0xFFFFFF, 0x2DA2BF, 0xDA1F28), new OfficeThemeFonts("Concourse", "Lucida Sans Unicode", "Lucida Sans Unicode"));
        public static readonly OfficeTheme Equity = new OfficeTheme("Equity", new OfficeThemeColors("Equity", 0x000000, 0xFFFFFF, 0xD34817, 0x9B2D1F), new OfficeThemeFonts("Equity", "Franklin Gothic Book", "Perpetua"));
        public static readonly OfficeTheme Flow = new OfficeTheme("Flow", new OfficeThemeColors("Flow", 0x000000, 0xFFFFFF, 0x0F6FC6, 0x009DD9), new OfficeThemeFonts("Flow", "Calibri", "Constantia"));
        public static readonly OfficeTheme Foundry = new OfficeTheme("Foundry", new OfficeThemeColors("Foundry", 0x000000, 0xFFFFFF, 0x72A376, 0xB0CCB0), new OfficeThemeFonts("Foundry", "Rockwell", "Rockwell"));
        public static readonly OfficeTheme Grid = new OfficeTheme("Grid", new OfficeThemeColors("Grid", 0x000000, 0xFFFFFF, 0xC66951, 0xBF974D), new OfficeThemeFonts("Grid", "Franklin Gothic Medium", "Franklin Gothic Book"));
        public static readonly OfficeTheme Median = new OfficeTheme("Median", new OfficeThemeColors("Median", 0x000000, 0xFFFFFF, 0x94B6D2, 0xDD8047), new OfficeThemeFonts("Median", "Tw Cen MT", "Tw Cen MT"));
        public static readonly OfficeTheme Metropolitan = new OfficeTheme("Metropolitan", new OfficeThemeColors("Metropolitan", 0x000000, 0xFFFFFF, 0x7FD13B, 0xEA157A), new OfficeThemeFonts("Metropolitan", "Consolas", "Corbel"));
        public static readonly OfficeTheme Module = new OfficeTheme("Module", new OfficeThemeColors("Module", 0x000000, 0xFFFFFF, 0xF0AD00, 0x60B5CC), new OfficeThemeFonts("Module", "Corbel", "Corbel"));
        public static readonly OfficeTheme Office = new OfficeTheme("Office", new OfficeThemeColors("Office", 0x000000, 0xFFFFFF, 0x4F81BD, 0xC0504D), new OfficeThemeFonts("Office", "Cambria", "Calibri"));
        public static readonly OfficeTheme Opulent = new OfficeTheme("Opulent", new OfficeThemeColors("Opulent", 0x000000, 0xFFFFFF, 0xB83D68, 0xAC66BB), new OfficeThemeFonts("Opulent", "Trebuchet MS", "Trebuchet MS"));
        public static readonly OfficeTheme Oriel = new OfficeTheme("Oriel", new OfficeThemeColors("Oriel", 0x000000, 0xFFFFFF, 0xFE8637, 0x7598D9), new OfficeThemeFonts("Oriel", "Century Schoolbook", "Century Schoolbook"));
        public static readonly OfficeTheme Origin = new OfficeTheme("Origin", new OfficeThemeColors("Origin", 0x000000, 0xFFFFFF, 0x727CA3, 0x9FB8CD), new OfficeThemeFonts("Origin", "Bookman Old Style", "Gill Sans MT"));
        public static readonly OfficeTheme Paper = new OfficeTheme("Paper", new OfficeThemeColors("Paper", 0x000000, 0xFFFFFF, 0xA5B592, 0xF3A447), new OfficeThemeFonts("Paper", "Constantia", "Constantia"));
        public static readonly OfficeTheme Solstice = new OfficeTheme("Solstice", new OfficeThemeColors("Solstice", 0x000000, 0xFFFFFF, 0x3891A7, 0xFEB80A), new OfficeThemeFonts("Solstice", "Gill Sans MT", "Gill Sans MT"));
        public static readonly OfficeTheme Technic = new OfficeTheme("Technic", new OfficeThemeColors("Technic", 0x000000, 0xFFFFFF, 0x6EA0B0, 0xCCAF0A), new OfficeThemeFonts("Technic", "Franklin Gothic Book", "Arial"));
        public static readonly OfficeTheme Trek = new OfficeTheme("Trek", new OfficeThemeColors("Trek", 0x000000, 0xFFFFFF, 0xF0A22E, 0xA5644E), new OfficeThemeFonts("Trek", "Franklin Gothic Medium", "Franklin Gothic Book"));
        public static readonly OfficeTheme Urban = new OfficeTheme("Urban", new OfficeThemeColors("Urban", 0x000000, 0xFFFFFF, 0x53548A, 0x438086), new OfficeThemeFonts("Urban", "Trebuchet MS", "Georgia"));
        public static readonly OfficeTheme Verve = new OfficeTheme("Verve", new OfficeThemeColors("Verve", 0x000000, 0xFFFFFF, 0xFF388C, 0xE40059), new OfficeThemeFonts("Verve", "Century Gothic", "Century Gothic"));
    }
}
