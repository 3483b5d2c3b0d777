/*
 * Holds the string names that identify the designer's ribbon page, its groups and their bar items,
 * plus one preview page name. Names are built at compile time by joining a shared prefix to a
 * short suffix. They are laid out group by group, with each group constant followed by the item
 * constants placed under it.
 */
using DevExpress.Xpf.Bars;

namespace DevExpress.Xpf.Reports.UserDesigner {
    public static class DefaultBarItemNames {
        /// <summary>
        /// Private prefix joined to the names built from it, so that Save, for example, evaluates
        /// to DevExpress_Xpf_Reports_Ribbon_bSave; changing it changes every such name at once.
        /// </summary>
        const string Prefix = "DevExpress_Xpf_Reports_Ribbon_";
        /// <summary>
        /// These are public const fields, so their values are copied into any assembly that
        /// references them at compile time; after a value is edited, dependent assemblies must be
        /// rebuilt to see the change.
        /// </summary>
        public const string DesignerPage = Prefix + "rpDesigner";
        public const string ReportGroup = Prefix + "rgReport";
        public const string New = Prefix + "bNew";
        public const string Open = Prefix + "bOpen";
        public const string Save = Prefix + "bSave";
        public const string SaveAs = Prefix + "bSaveAs";

        public const string EditGroup = Prefix + "rgEdit";
        public const string Delete = Prefix + "bDelete";
        public const string Cut = Prefix + "bCut";
        public const string Copy = Prefix + "bCopy";
        public const string Paste = Prefix + "bPaste";
        public const string Undo = Prefix + "bUndo";
        public const string Redo = Prefix + "bRedo";

        /// <summary>
        /// The font group holds the font name and size, the two colors, four text styles and both
        /// alignment selectors with their choices.
        /// </summary>
        public const string FontGroup = Prefix + "rgFont";
        public const string FontName = Prefix + "bFontName";
        public const string FontSize = Prefix + "bFontSize";
        public const string Background = Prefix + "bBackground";
        public const string Foreground = Prefix + "bForeground";
        public const string FontBold = Prefix + "bFontBold";
        public const string FontItalic = Prefix + "bFontItalic";
        public const string FontUnderline = Prefix + "bFontUnderline";
        public const string FontStrikeOut = Prefix + "bFontStrikeOut";
        /// <summary>
        /// Each selector name comes before the individual choices that share its group, here Left,
        /// Center, Right and Justify; the vertical selector below follows the same layout with Top,
        /// Middle and Bottom.
        /// </summary>
        public const string TextHorAlignmentSelector = Prefix + "bTextHorAlignSelector";
        public const string TextHorAlignmentLeft = Prefix + "bTextAlignLeft";
        public const string TextHorAlignmentCenter = Prefix + "bTextAlignCenter";
        public const string TextHorAlignmentRight = Prefix + "bTextAlignRight";
        public const string TextHorAlignmentJustify = Prefix + "bTextAlignJustify";
        public const string TextVertAlignmentSelector = Prefix + "bTextVertAlignSelector";
        public const string TextVertAlignmentTop = Prefix + "bTextAlignTop";
        public const string TextVertAlignmentMiddle = Prefix + "bTextAlignMiddle";
        public const string TextVertAlignmentBottom = Prefix + "bTextAlignBottom";

        public const string AlignmentGroup = Prefix + "rgAlignment";
        public const string AlignToGrid = Prefix + "bAlignToGrid";
        public const string AlignLeft = Prefix + "bAlignLeft";
        public const string AlignVerticalCenters = Prefix + "bAlignVerticalCenters";
        public const string AlignRight = Prefix + "bAlignRight";
        public const string AlignTop = Prefix + "bAlignTop";
        public const string AlignHorizontalCenters = Prefix + "bAlignHorizontalCenters";
        public const string AlignBottom = Prefix + "bAlignBottom";

        public const string LayoutGroup = "rgLayout";
        public const string SizeToGrid = Prefix + "bSizeToGrid";
        public const string SizeToControlWidth = Prefix + "bSizeToControlWidth";
        public const string SizeToControlHeight = Prefix + "bSizeToControlHeight";
        public const string SizeToControl = Prefix + "bSizeToControl";
        public const string VerticalSpaceMakeEqual = Prefix + "bVerticalSpaceMakeEqual";
        public const string VerticalSpaceIncrease = Prefix + "bVerticalSpaceIncrease";
        public const string VerticalSpaceDecrease = Prefix + "bVerticalSpaceDecrease";
        public const string VerticalSpaceConcatenate = Prefix + "bVerticalSpaceConcatenate";
        public const string HorizontalSpaceMakeEqual = Prefix + "bHorizontalSpaceMakeEqual";
        public const string HorizontalSpaceIncrease = Prefix + "bHorizontalSpaceIncrease";
        public const string HorizontalSpaceDecrease = Prefix + "bHorizontalSpaceDecrease";
        public const string HorizontalSpaceConcatenate = Prefix + "bHorizontalSpaceConcatenate";
        public const string CenterHorizontally = Prefix + "bCenterHorizontally";
        public const string CenterVertically = Prefix + "bCenterVertically";

        public const string ArrangeGroup = Prefix + "rgArrange";
        /// <summary>
        /// As with the text alignment selectors, each selector constant comes before the item names
        /// that belong to it: BringToFront and BringForward, then SendBackward and SendToBack.
        /// </summary>
        public const string BringToFrontSelector = Prefix + "bBringToFrontSelector";
        public const string BringToFront = Prefix + "bBringToFront";
        public const string BringForward = Prefix + "bBringForward";
        public const string SendToBackSelector = Prefix + "bSendToBackSelector";
        public const string SendBackward = Prefix + "bSendBackward";
        public const string SendToBack = Prefix + "bSendToBack";

        public const string EditorsGroup = Prefix + "rgEditors";
        public const string PageSetup = Prefix + "bPageSetup";
        public const string Watermark = Prefix + "bWatermark";
        public const string Scripts = Prefix + "bScripts";
        /// <summary>
        /// Names a second ribbon page alongside DesignerPage, and follows the editors group without
        /// belonging to it.
        /// </summary>
        public const string PreviewPage = Prefix + "rpPreview";
    }
}
