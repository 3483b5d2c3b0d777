/*
 * Holds the page, margin and snapping settings of a report diagram's root as WPF dependency
 * properties and keeps them in step with the diagram control. A Page value is the hub: setting it
 * copies its paper kind, width and height into PaperKind, PageWidthF and PageHeightF, and changes
 * to those properties write back into Page through its Set methods. PageWidth and PageMargin are
 * bound to PageWidthF and PageMarginF at the item's DPI, and together they set the diagram's
 * padding and page width. Margin changes are clamped to the minimum heights of the top and bottom
 * margin bands, which are then resized to match. Two flags stop band resizing and page-size
 * updates while values are copied or rebound.
 */
using System;
using System.Drawing.Printing;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.InteractiveLayout;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout {
    public sealed class RootLayoutProperties : LayoutProperties<XRDiagramRoot> {
        public static readonly DependencyProperty PageProperty;
        public static readonly DependencyProperty PaperKindProperty;
        public static readonly DependencyProperty LandscapeProperty;
        public static readonly DependencyProperty PageWidthFProperty;
        public static readonly DependencyProperty PageHeightFProperty;
        public static readonly DependencyProperty PageWidthProperty;
        public static readonly DependencyProperty PageMarginFProperty;
        public static readonly DependencyProperty PageMarginProperty;
        public static readonly DependencyProperty SnappingModeProperty;
        public static readonly DependencyProperty SnapGridSizeProperty;
        public static readonly DependencyProperty RollPaperProperty;
        public Page Page {
            get { return (Page)GetValue(PageProperty); }
            set { SetValue(PageProperty, value); }
        }
        public PaperKind PaperKind {
            get { return (PaperKind)GetValue(PaperKindProperty); }
            set { SetValue(PaperKindProperty, value); }
        }
        public bool Landscape {
            get { return (bool)GetValue(LandscapeProperty); }
            set { SetValue(LandscapeProperty, value); }
        }
        public int PageWidthF {
            get { return (int)GetValue(PageWidthFProperty); }
            set { SetValue(PageWidthFProperty, value); }
        }
        public int PageHeightF {
            get { return (int)GetValue(PageHeightFProperty); }
            set { SetValue(PageHeightFProperty, value); }
        }
        public double PageWidth {
            get { return (double)GetValue(PageWidthProperty); }
            set { SetValue(PageWidthProperty, value); }
        }
        public Margins PageMarginF {
            get { return (Margins)GetValue(PageMarginFProperty); }
            set { SetValue(PageMarginFProperty, value); }
        }
        public Thickness PageMargin {
            get { return (Thickness)GetValue(PageMarginProperty); }
            set { SetValue(PageMarginProperty, value); }
        }
        public SnappingMode SnappingMode {
            get { return (SnappingMode)GetValue(SnappingModeProperty); }
            set { SetValue(SnappingModeProperty, value); }
        }
        public float SnapGridSize {
            get { return (float)GetValue(SnapGridSizeProperty); }
            set { SetValue(SnapGridSizeProperty, value); }
        }
        public bool RollPaper {
            get { return (bool)GetValue(RollPaperProperty); }
            set { SetValue(RollPaperProperty, value); }
        }
        static RootLayoutProperties() {
            // Page.Default and Letter are the starting page and paper kind; PageWidth starts as
            // the default page width converted at DPI 100, and RollPaper has no change handler.
            DependencyPropertyRegistrator<RootLayoutProperties>.New()
                .Register(x => x.Page, out PageProperty, Page.Default, d => {
                    d.PaperKind = d.Page.PaperKind;
                    d.PageWidthF = d.Page.PageWidth;
                    d.PageHeightF = d.Page.PageHeight;
                })
                .Register(x => x.PaperKind, out PaperKindProperty, PaperKind.Letter, (d, o, n) => d.OnPaperKindChanged(o, n))
                .Register(x => x.Landscape, out LandscapeProperty, false, (d, o, n) => d.OnLandscapeChanged(o, n))
                .Register(x => x.PageWidthF, out PageWidthFProperty, 0, (d, oldValue, newValue) => d.OnPageWidthFChanged(oldValue, newValue))
                .Register(x => x.PageHeightF, out PageHeightFProperty, 0, (d, _, value) => { d.Page = d.Page.SetPageHeight(value); })
                .Register(x => x.PageWidth, out PageWidthProperty, BoundsConverter.ToDouble(Page.Default.PageWidth, 100), d => d.UpdateDiagramPageSize())
                .Register(x => x.PageMarginF, out PageMarginFProperty, new Margins(0, 0, 0, 0), (d, o, n) => d.OnMarginsFChanged(o, n))
                .Register(x => x.PageMargin, out PageMarginProperty, new Thickness(), d => d.OnPageMarginChanged())
                .Register(x => x.SnappingMode, out SnappingModeProperty, DevExpress.XtraReports.UI.SnappingMode.None, d => d.OnSnappingModeChanged())
                .Register(x => x.SnapGridSize, out SnapGridSizeProperty, 12.5f, d => d.OnSnapGridSizeChanged())
                .Register(x => x.RollPaper, out RollPaperProperty, false)
            ;
        }
        /// <summary>
        /// While true, OnMarginsFChanged still clamps the margins but leaves the margin bands'
        /// heights alone; it is set around copies of the report's own margins.
        /// </summary>
        bool suppressBandsResizing;
        /// <summary>
        /// Null means no DPI update has run yet, and UpdateDiagramPageSize then proceeds; true
        /// makes it return early until the flag is cleared.
        /// </summary>
        bool? suppressLayoutUpdate;
        public RootLayoutProperties(XRDiagramRoot item)
            : base(item) {
        }
        protected override void UpdateDpi(float oldDpi, float newDpi) {
            // On the first call the field is null, so it becomes false and nothing is deferred; on
            // later calls it becomes true, so page-size refreshes triggered by the rebinding below
            // are held back while it stays set.
            suppressLayoutUpdate = suppressLayoutUpdate.HasValue;
            Page = Page.SetDpi(newDpi);
            // Rebinds PageWidth and PageMargin to their F counterparts at the new DPI.
            DpiBinder.BindInt<XRDiagramRoot>(this, PageWidthProperty, PageWidthFProperty, newDpi);
            DpiBinder.BindMargins<XRDiagramRoot>(this, PageMarginProperty, PageMarginFProperty, newDpi);
            PageWidthF = Page.PageWidth;
            // Rescales the grid step from the old DPI to the new one so the grid covers the same
            // physical distance.
            SnapGridSize = GraphicsUnitConverter.Convert(SnapGridSize, oldDpi, newDpi);
            (Item as XtraReportDiagramItem).XRObject.Do(x => {
                suppressBandsResizing = true; 
                PageMarginF = x.Margins;
                suppressBandsResizing = false;
            });
            // Performs the one refresh that was held back, then clears the flag.
            if(suppressLayoutUpdate.Value) {
                UpdateDiagramPageSize();
                suppressLayoutUpdate = false;
            }
        }
        /// <summary>
        /// Reloads the report's margins without resizing bands or the diagram page, then stores the
        /// new width in Page; the Page change handler then copies the page's values back into
        /// PaperKind, PageWidthF and PageHeightF.
        /// </summary>
        void OnPageWidthFChanged(int oldValue, int newValue) {
            (Item as XtraReportDiagramItem).XRObject.Do(x => {
                suppressLayoutUpdate = true;
                suppressBandsResizing = true;
                PageMarginF = x.Margins;
                suppressBandsResizing = false;
                suppressLayoutUpdate = false;
            });
            Page = Page.SetPageWidth(newValue);
        }
        void OnMarginsFChanged(Margins o, Margins n) {
            // Top and bottom become the larger of the current value and the rounded minimum height
            // of the matching margin band, converted at the item's DPI. For example, a band
            // minimum that converts to 30 and a current top of 20 give a top of 30. With no such
            // band the minimum is 0, so a non-negative margin is kept.
            var validMargins = new Margins {
                Left = PageMarginF.Left,
                Top = (int)Math.Max(
                    Math.Round(BoundsConverter.ToFloat(
                        GetBandItem(DevExpress.XtraReports.UI.BandKind.TopMargin).Return(x => x.Controller.Layout.GetMinResizingSize(Sides.Bottom, new DesiredDiagram(Item.Diagram)).GetValueOrDefault().Height, () => 0), XRDiagramItemBase.GetDpi(Item))),
                    PageMarginF.Top),
                Right = PageMarginF.Right,
                Bottom = (int)Math.Max(
                    Math.Round(BoundsConverter.ToFloat(
                        GetBandItem(DevExpress.XtraReports.UI.BandKind.BottomMargin).Return(x => x.Controller.Layout.GetMinResizingSize(Sides.Bottom, new DesiredDiagram(Item.Diagram)).GetValueOrDefault().Height, () => 0), XRDiagramItemBase.GetDpi(Item))),
                    PageMarginF.Bottom)
            };
            // Makes the margin bands' heights match the clamped margins unless the margins were
            // just copied from the report.
            if(!suppressBandsResizing) {
                GetBandItem(DevExpress.XtraReports.UI.BandKind.TopMargin).Do(x => x.BandControlsContainer.LayoutProperties.BandHeightF = validMargins.Top);
                GetBandItem(DevExpress.XtraReports.UI.BandKind.BottomMargin).Do(x => x.BandControlsContainer.LayoutProperties.BandHeightF = validMargins.Bottom);
            }
            // Writing the corrected value calls this handler again; that pass finds the margins
            // already valid, so it goes no deeper. The PageMargin binding is removed during the
            // write and then rebuilt at the current DPI.
            if(!Equals(PageMarginF, validMargins)) {
                BindingOperations.ClearBinding(this, PageMarginProperty);
                PageMarginF = validMargins;
                DpiBinder.BindMargins<XRDiagramRoot>(this, PageMarginProperty, PageMarginFProperty, XRDiagramItemBase.GetDpi(Item));
            }
        }
        /// <summary>
        /// Left and right margins become the diagram's horizontal padding, and the page width is
        /// then recalculated.
        /// </summary>
        void OnPageMarginChanged() {
            Item.Diagram.LeftPadding = PageMargin.Left;
            Item.Diagram.RightPadding = PageMargin.Right;
            UpdateDiagramPageSize();
        }
        void OnPaperKindChanged(PaperKind old, PaperKind newValue) {
            Page = Page.SetPaperKind(newValue);
        }
        void OnLandscapeChanged(bool old, bool newValue) {
            Page = Page.SetLandscape(newValue);
        }
        /// <summary>
        /// Converts the grid step to diagram units and applies it as a square grid.
        /// </summary>
        void OnSnapGridSizeChanged() {
            var size = new Size(BoundsConverter.ToDouble(SnapGridSize, XRDiagramItemBase.GetDpi(Item)), BoundsConverter.ToDouble(SnapGridSize, XRDiagramItemBase.GetDpi(Item)));
            ((DiagramItem)Item).GetDiagram().GridSize = size;
        }
        void UpdateDiagramPageSize() {
            if(suppressLayoutUpdate.HasValue && suppressLayoutUpdate.Value) {
                return;
            }
            // Only the width changes: the page width minus the left margin, floored at 0. For
            // example, 850 minus 100 gives 750, and a margin wider than the page gives 0. The
            // height stays as it was.
            Item.Diagram.PageSize = new Size(Math.Max(0, PageWidth - PageMargin.Left), Item.Diagram.PageSize.Height);
        }
        /// <summary>
        /// Each flag of SnappingMode turns on one option, so SnapToGrid together with SnapLines
        /// enables both and None disables both.
        /// </summary>
        void OnSnappingModeChanged() {
            Item.Diagram.SnapToGrid = (SnappingMode & DevExpress.XtraReports.UI.SnappingMode.SnapToGrid) != DevExpress.XtraReports.UI.SnappingMode.None;
            Item.Diagram.SnapToItems = (SnappingMode & DevExpress.XtraReports.UI.SnappingMode.SnapLines) != DevExpress.XtraReports.UI.SnappingMode.None;
        }
        /// <summary>
        /// Looks only at the root's direct children and returns the first band of that kind, or
        /// null; callers handle null through Do and Return.
        /// </summary>
        BandDiagramItem GetBandItem(DevExpress.XtraReports.UI.BandKind bandKind) {
            return ((DiagramContainerBase)Item).Items.OfType<BandDiagramItem>().FirstOrDefault(x => x.BandKind == bandKind);
        }
    }
}
