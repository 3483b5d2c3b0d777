/*
 * Keeps dependency-property copies of a diagram item's layout values and keeps them in step with
 * the display DPI. BandLayoutProperties stores a band's height twice: BandHeightF in report units,
 * and BandHeight, which DpiBinder binds to BandHeightF at the current DPI. UpdateDpi rebinds the
 * pair and then reloads BandHeightF from the report object. Every change to BandHeightF raises it
 * to at least the smallest height the band's controls allow, and for top and bottom margin bands
 * it also writes that height into the root item's page margins. A change to BandHeight asks the
 * band item to relayout, except on detail report bands.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Data;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.InteractiveLayout;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout {
    /// <summary>
    /// Base for per-item layout property sets. The explicit interface method passes DPI changes to
    /// the subclass hook, so callers that hold only an ILayoutProperties reach the same logic.
    /// </summary>
    public abstract class LayoutProperties<TDiagramItem> : DependencyObject, ILayoutProperties where TDiagramItem : DiagramItem {
        protected readonly TDiagramItem Item;
        public LayoutProperties(TDiagramItem item) {
            this.Item = item;
        }
        void ILayoutProperties.UpdateDpi(float oldDpi, float newDpi) {
            UpdateDpi(oldDpi, newDpi);
        }
        protected abstract void UpdateDpi(float oldDpi, float newDpi);
    }

    public sealed class BandLayoutProperties : LayoutProperties<BandDiagramItemBase> {
        internal static readonly IEnumerable<BandKind> LeveledBandKinds = new[] { BandKind.GroupHeader, BandKind.GroupFooter, BandKind.DetailReport };
        public static readonly DependencyProperty BandHeightFProperty;
        public static readonly DependencyProperty BandHeightProperty;
        private static readonly DevExpress.Xpf.Core.Locker locker = new DevExpress.Xpf.Core.Locker();
        static BandLayoutProperties() {
            // Both properties default to zero. BandHeightF changes run the height-limiting handler
            // below, while BandHeight changes only send a layout notification, which is skipped
            // for DetailReport bands.
            DependencyPropertyRegistrator<BandLayoutProperties>.New()
                .Register(d => d.BandHeightF, out BandHeightFProperty, 0f, (d, o, e) => d.OnBandHeightFChanged(o, e))
                .Register(d => d.BandHeight, out BandHeightProperty, 0.0d, d => { if(d.Item.BandKind != BandKind.DetailReport) d.Item.NotifyLayoutChanged(); });
        }
        public BandLayoutProperties(BandDiagramItemBase item) : base(item) { }

        protected override void UpdateDpi(float oldDpi, float newDpi) {
            // The binding is rebuilt first so BandHeight follows BandHeightF at the new DPI, and
            // only then is the report object's HeightF copied in. Do skips the copy when XRObject
            // is null, so the previous height stays.
            DpiBinder.BindFloat(this, BandHeightProperty, BandHeightFProperty, newDpi);
            Item.XRObject.Do(x => BandHeightF = x.HeightF);
        }

        private void OnBandHeightFChanged(float old, float newValue) {
            // Without a diagram root item there is no layout to measure against, so the height is
            // left as it was set.
            var reportItem = (Item.GetDiagram() as XRDiagramControl).With(x => x.RootItem);
            if(reportItem == null) return;

            // The minimum size comes from the nested controls container when there is one,
            // otherwise from the band itself. SingleOrDefault throws if more than one container is
            // nested.
            var controlsContainer = Item.NestedItems.SingleOrDefault(x => x is BandControlsContainerDiagramItem) ?? Item;
            // The height is the larger of the requested BandHeightF and the minimum bottom-resize
            // height, converted to report units at the item's DPI. A missing minimum size counts
            // as zero. For example, a request of 20 with controls that need 35 gives 35.
            var minHeightF = Math.Max(
                reportItem.Return(x =>
                    controlsContainer.Controller.Layout.GetMinResizingSize(Sides.Bottom, new DesiredDiagram(reportItem.Diagram)).GetValueOrDefault().Height.ToFloat(Item.GetDpi()), () => 0f),
                BandHeightF);

            // Each margin band owns the page margin on its side. The resulting height, rounded to
            // whole units, replaces Top for a top margin or Bottom for a bottom margin, and the
            // other three sides keep their values.
            if(Item.BandKind == BandKind.TopMargin || Item.BandKind == BandKind.BottomMargin) {
                var pageMargins = new Margins {
                    Left = reportItem.LayoutProperties.PageMarginF.Left,
                    Top = Item.BandKind == BandKind.TopMargin ? (int)Math.Round(minHeightF) : reportItem.LayoutProperties.PageMarginF.Top,
                    Right = reportItem.LayoutProperties.PageMarginF.Right,
                    Bottom = Item.BandKind == BandKind.BottomMargin ? (int)Math.Round(minHeightF) : reportItem.LayoutProperties.PageMarginF.Bottom
                };

                // The root is changed only when the margins differ. The binding is cleared before
                // the write and rebuilt afterwards, so PageMargin follows the new PageMarginF at
                // the current DPI.
                if(!reportItem.LayoutProperties.PageMarginF.Equals(pageMargins)) {
                    BindingOperations.ClearBinding(reportItem.LayoutProperties, RootLayoutProperties.PageMarginProperty);
                    reportItem.LayoutProperties.PageMarginF = new Margins {
                        Left = reportItem.LayoutProperties.PageMarginF.Left,
                        Top = Item.BandKind == BandKind.TopMargin ? (int)Math.Round(minHeightF) : reportItem.LayoutProperties.PageMarginF.Top,
                        Right = reportItem.LayoutProperties.PageMarginF.Right,
                        Bottom = Item.BandKind == BandKind.BottomMargin ? (int)Math.Round(minHeightF) : reportItem.LayoutProperties.PageMarginF.Bottom
                    };
                    DpiBinder.BindMargins(reportItem.LayoutProperties, RootLayoutProperties.PageMarginProperty, RootLayoutProperties.PageMarginFProperty, Item.GetDpi());
                }
            }

            // Since minHeightF is never below BandHeightF, a difference means the value must be
            // raised. Writing it calls this handler again with the raised value. The BandHeight
            // binding is dropped and rebuilt around the write, the same way as for the margins.
            if(BandHeightF != minHeightF) {
                BindingOperations.ClearBinding(this, BandHeightProperty);
                BandHeightF = minHeightF;
                DpiBinder.BindFloat(this, BandHeightProperty, BandHeightFProperty, Item.GetDpi());
            }
        }
        public float BandHeightF {
            get { return (float)GetValue(BandHeightFProperty); }
            set { SetValue(BandHeightFProperty, value); }
        }
        public double BandHeight {
            get { return (double)GetValue(BandHeightProperty); }
            set { SetValue(BandHeightProperty, value); }
        }
    }
}
