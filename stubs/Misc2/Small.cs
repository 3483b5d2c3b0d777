// Plain stand-in for the framework's small namespaces (sparklines, editors' range, export helpers, office themes), written from the library's calls.
using System;

namespace DevExpress.Sparkline {
    public enum SparklineViewType { Line, Area, Bar, WinLoss }
    public abstract class SparklineViewBase {
        public abstract SparklineViewType Type { get; }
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
        public string Name { get; private set; }
        public System.Drawing.Color Dark1 { get; set; }
        public System.Drawing.Color Light1 { get; set; }
        public System.Drawing.Color Accent1 { get; set; }
        public System.Drawing.Color Accent2 { get; set; }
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
        public string Name { get; private set; }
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
    public class OfficeTheme {
        public OfficeTheme(string name, OfficeThemeColors colors, OfficeThemeFonts fonts) { Name = name; Colors = colors; Fonts = fonts; }
        public string Name { get; private set; }
        public OfficeThemeColors Colors { get; private set; }
        public OfficeThemeFonts Fonts { get; private set; }
        public static readonly OfficeTheme Apex = new OfficeTheme("Apex", new OfficeThemeColors("Apex"), new OfficeThemeFonts("Apex"));
        public static readonly OfficeTheme Civic = new OfficeTheme("Civic", new OfficeThemeColors("Civic"), new OfficeThemeFonts("Civic"));
        public static readonly OfficeTheme Concourse = new OfficeTheme("Concourse", new OfficeThemeColors("Concourse"), new OfficeThemeFonts("Concourse"));
        public static readonly OfficeTheme Equity = new OfficeTheme("Equity", new OfficeThemeColors("Equity"), new OfficeThemeFonts("Equity"));
        public static readonly OfficeTheme Flow = new OfficeTheme("Flow", new OfficeThemeColors("Flow"), new OfficeThemeFonts("Flow"));
        public static readonly OfficeTheme Foundry = new OfficeTheme("Foundry", new OfficeThemeColors("Foundry"), new OfficeThemeFonts("Foundry"));
        public static readonly OfficeTheme Grid = new OfficeTheme("Grid", new OfficeThemeColors("Grid"), new OfficeThemeFonts("Grid"));
        public static readonly OfficeTheme Median = new OfficeTheme("Median", new OfficeThemeColors("Median"), new OfficeThemeFonts("Median"));
        public static readonly OfficeTheme Metropolitan = new OfficeTheme("Metropolitan", new OfficeThemeColors("Metropolitan"), new OfficeThemeFonts("Metropolitan"));
        public static readonly OfficeTheme Module = new OfficeTheme("Module", new OfficeThemeColors("Module"), new OfficeThemeFonts("Module"));
        public static readonly OfficeTheme Office = new OfficeTheme("Office", new OfficeThemeColors("Office"), new OfficeThemeFonts("Office"));
        public static readonly OfficeTheme Opulent = new OfficeTheme("Opulent", new OfficeThemeColors("Opulent"), new OfficeThemeFonts("Opulent"));
        public static readonly OfficeTheme Oriel = new OfficeTheme("Oriel", new OfficeThemeColors("Oriel"), new OfficeThemeFonts("Oriel"));
        public static readonly OfficeTheme Origin = new OfficeTheme("Origin", new OfficeThemeColors("Origin"), new OfficeThemeFonts("Origin"));
        public static readonly OfficeTheme Paper = new OfficeTheme("Paper", new OfficeThemeColors("Paper"), new OfficeThemeFonts("Paper"));
        public static readonly OfficeTheme Solstice = new OfficeTheme("Solstice", new OfficeThemeColors("Solstice"), new OfficeThemeFonts("Solstice"));
        public static readonly OfficeTheme Technic = new OfficeTheme("Technic", new OfficeThemeColors("Technic"), new OfficeThemeFonts("Technic"));
        public static readonly OfficeTheme Trek = new OfficeTheme("Trek", new OfficeThemeColors("Trek"), new OfficeThemeFonts("Trek"));
        public static readonly OfficeTheme Urban = new OfficeTheme("Urban", new OfficeThemeColors("Urban"), new OfficeThemeFonts("Urban"));
        public static readonly OfficeTheme Verve = new OfficeTheme("Verve", new OfficeThemeColors("Verve"), new OfficeThemeFonts("Verve"));
    }
}
