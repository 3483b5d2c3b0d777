/*
 * Holds the string names of the smart-tag bar items in the report diagram designer. Each name is
 * built by appending a property word to one shared prefix. Every member is a const string, so the
 * compiler copies each value into any assembly that reads it. If a value changes, code that uses
 * it keeps the old text until that code is rebuilt. The class has no state and no methods.
 */
using System.Reflection;
using DevExpress.Xpf.Core.Serialization.Registrator;
using DevExpress.Xpf.ReportDesigner.UserDesigner;
using DevExpress.XtraReports.Native;
using DevExpress.XtraReports.UserDesigner;
using DevExpress.XtraReports.Wizards;
using DevExpress.XtraReports.Wizards3;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public static class XRDiagramControlBarItemNames {
        /// <summary>
        /// Prefix shared by every name, joined with no separator: Text becomes
        /// "DevExpress_Xpf_Reports_UserDesigner_SmartTagText". Changing the prefix renames every
        /// item at once.
        /// </summary>
        const string Prefix = "DevExpress_Xpf_Reports_UserDesigner_SmartTag";

        /// <summary>
        /// Text and data-binding items. Each DataBinding variant puts the bound property after the
        /// word DataBinding, so DataBindingImage and DataBindingImageUrl stay distinct from each
        /// other and from Image and ImageUrl further down.
        /// </summary>
        public const string Text = Prefix + "Text"; 
        public const string DataBinding = Prefix + "DataBinding"; 
        public const string DataBindingImage = Prefix + "DataBindingImage";
        public const string DataBindingImageUrl = Prefix + "DataBindingImageUrl";
        public const string DataBindingCheckState = Prefix + "DataBindingCheckState";
        public const string DataBindingRtf = Prefix + "DataBindingRtf";
        public const string DataBindingActualValue = Prefix + "DataBindingActualValue";
        public const string DataBindingTargetValue = Prefix + "DataBindingTargetValue";
        public const string DataBindingMinimum = Prefix + "DataBindingMinimum";
        public const string DataBindingMaximum = Prefix + "DataBindingMaximum";
        /// <summary>
        /// Format strings for a plain value and for a summary keep separate names, as does the
        /// Summary item itself.
        /// </summary>
        public const string FormatString = Prefix + "FormatString"; 
        public const string SummaryFormatString = Prefix + "SummaryFormatString";
        public const string Summary = Prefix + "Summary";
        /// <summary>
        /// Angle and AngleShape are separate entries, so the same angle setting can be named apart
        /// for two kinds of item.
        /// </summary>
        public const string Angle = Prefix + "Angle"; 
        public const string AngleShape = Prefix + "AngleShape"; 
        public const string Bookmark = Prefix + "Bookmark";
        public const string ParentBookmark = Prefix + "ParentBookmark";
        /// <summary>
        /// Check state, image, sizing and alignment items, followed by the grow, shrink and
        /// wrapping options.
        /// </summary>
        public const string CheckState = Prefix + "CheckState";
        public const string Image = Prefix + "Image";
        public const string ImageUrl = Prefix + "ImageUrl";
        public const string Sizing = Prefix + "Sizing";
        public const string ImageAlignment = Prefix + "ImageAlignment";
        public const string AutoWidth = Prefix + "AutoWidth";
        public const string CanGrow = Prefix + "CanGrow";
        public const string CanShrink = Prefix + "CanShrink";
        public const string Multiline = Prefix + "Multiline";
        public const string WordWrap = Prefix + "WordWrap";
        /// <summary>
        /// Line direction, style and width, then the anchoring, stretch and fill items.
        /// </summary>
        public const string LineDirection = Prefix + "LineDirection";
        public const string LineStyle = Prefix + "LineStyle";
        public const string LineWidth = Prefix + "LineWidth";
        public const string AnchorVertically = Prefix + "AnchorVertically"; 
        public const string Stretch = Prefix + "Stretch"; 
        public const string FillColor = Prefix + "FillColor"; 

        /// <summary>
        /// Shape, symbology, module, orientation and text-display items, then the view type, style
        /// and theme names.
        /// </summary>
        public const string Shape = Prefix + "Shape";
        public const string Symbology = Prefix + "Symbology";
        public const string Module = Prefix + "Module";
        public const string AutoModule = Prefix + "AutoModule";
        public const string Orientation = Prefix + "Orientation";
        public const string ShowText = Prefix + "ShowText";
        public const string SegmentWidth = Prefix + "SegmentWidth";
        public const string ViewType = Prefix + "ViewType"; 
        public const string ViewStyle = Prefix + "ViewStyle"; 
        public const string ViewTheme = Prefix + "ViewTheme"; 

        /// <summary>
        /// These plain value names differ from the DataBinding ones above only by that inserted
        /// word: "...SmartTagMinimum" versus "...SmartTagDataBindingMinimum".
        /// </summary>
        public const string ActualValue = Prefix + "ActualValue";
        public const string TargetValue = Prefix + "TargetValue";
        public const string Minimum = Prefix + "Minimum";
        public const string Maximum = Prefix + "Maximum";

        /// <summary>
        /// Data source, member, adapter and view items, including an OLAP connection string entry.
        /// </summary>
        public const string DataSource = Prefix + "DataSource"; 
        public const string DataMember = Prefix + "DataMember"; 
        public const string DataAdapter = Prefix + "DataAdapter"; 
        public const string ValueMember = Prefix + "ValueMember"; 
        public const string View = Prefix + "View"; 
        public const string OlapConnectionString = Prefix + "OlapConnectionString"; 

        /// <summary>
        /// Sole entry for the report source URL.
        /// </summary>
        public const string ReportSourceUrl = Prefix + "ReportSourceUrl"; 

        /// <summary>
        /// Page information, numbering and format items, then band behaviour such as page breaks,
        /// keeping content together, grouping and levels.
        /// </summary>
        public const string PageInformation = Prefix + "PageInformation"; 
        public const string StartPageNumber = Prefix + "StartPageNumber"; 
        public const string Format = Prefix + "Format";
        public const string RunningBand = Prefix + "RunningBand";
        public const string PageBreak = Prefix + "PageBreak";
        public const string KeepTogether = Prefix + "KeepTogether";
        public const string PrintOn = Prefix + "PrintOn";
        public const string GroupUnion = Prefix + "GroupUnion";
        public const string GroupFooterUnion = Prefix + "GroupFooterUnion";
        public const string Level = Prefix + "Level";
        public const string SortingSummary = Prefix + "SortingSummary"; 
        public const string RepeatEveryPage = Prefix + "RepeatEveryPage"; 
        /// <summary>
        /// Multi-column settings: mode, layout, count, width and spacing.
        /// </summary>
        public const string MultiColumnMode = Prefix + "MultiColumnMode"; 
        public const string MultiColumnLayout = Prefix + "MultiColumnLayout"; 
        public const string ColumnCount = Prefix + "ColumnCount";
        public const string ColumnWidth = Prefix + "ColumnWidth";
        public const string ColumnSpacing = Prefix + "ColumnSpacing";
        /// <summary>
        /// Print position, filter, design-time detail count, report unit and
        /// keep-together-with-detail-reports options.
        /// </summary>
        public const string PrintAtBottom = Prefix + "PrintAtBottom";
        public const string FilterString = Prefix + "FilterString";
        public const string DetailCountAtDesignTime = Prefix + "DetailCountAtDesignTime";
        public const string ReportUnit = Prefix + "ReportUnit";
        public const string KeepTogetherWithDetailReports = Prefix + "KeepTogetherWithDetailReports";

        /// <summary>
        /// Geometry items for shapes: fillet, arrow size, side and star-point counts, concavity,
        /// cross line widths, tip and tail lengths.
        /// </summary>
        public const string Fillet = Prefix + "Fillet";
        public const string ArrowHeight = Prefix + "ArrowHeight";
        public const string ArrowWidth = Prefix + "ArrowWidth";
        public const string NumberOfSides = Prefix + "NumberOfSides";
        public const string StarPointCount = Prefix + "StarPointCount";
        public const string Concavity = Prefix + "Concavity";
        public const string HorizontalLineWidth = Prefix + "HorizontalLineWidth";
        public const string VerticalLineWidth = Prefix + "VerticalLineWidth";
        public const string TipLength = Prefix + "TipLength";
        public const string TailLength = Prefix + "TailLength";
    }
}
