/*
 * Lays out a sub-band diagram item. Measuring, maximum child bounds and minimum resize size are
 * handed to the stock container layout behavior, but placement of table-of-contents and page-break
 * items is overridden. These two kinds are stretched across the sub-band. UpdateLayout places them
 * at x 0 with the sub-band's width minus the diagram's right padding, and ArrangeNestedItems
 * applies the same rule to their desired bounds through CoerceBoundsInfo. Other nested items keep
 * their desired bounds, or get anchor-adjusted bounds when they have none.
 */
using System.Linq;
using System.Windows;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.InteractiveLayout;
using DevExpress.Diagram.Core.Native;
using DevExpress.Internal;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout {
    internal sealed class SubBandLayoutBehavior : ILayoutBehavior<SubBandDiagramItem> {
        /// <summary>
        /// One static instance is shared by every SubBandLayoutBehavior for the calls it hands on,
        /// with the item passed in each time.
        /// </summary>
        static readonly ILayoutBehavior<IDiagramContainerBase> containerLayoutBehavior = new DevExpress.Diagram.Core.InteractiveLayout.Native.ContainerLayoutBehavior();

        void ILayoutBehavior<SubBandDiagramItem>.UpdateLayout(SubBandDiagramItem item) {
            var control = item.GetDiagram();
            // An item that is not in a diagram has no padding to read, so nothing is laid out.
            if(control == null)
                return;

            foreach(var contentItem in item.NestedItems.Where(x => x is XRTableOfContentsDiagramItem || x is XRPageBreakDiagramItem)) {
                var subBandSize = item.ActualBounds();
                var contentItemBounds = contentItem.ActualBounds();
                var contentItemWidth = subBandSize.Width - item.GetDiagram().RightPadding;
                // The item's vertical position and height are kept. If the width minus padding is
                // not positive, the current width is used instead. For example, a sub-band 600
                // wide with padding 10 gives a 590-wide item at x 0.
                var newBounds = new Rect(0, contentItemBounds.Top, contentItemWidth > 0.0 ? contentItemWidth : contentItemBounds.Width, contentItemBounds.Height);
                contentItem.SetBounds(newBounds);
            }
        }
        DevExpress.Diagram.Core.InteractiveLayout.ItemBoundsInfo ILayoutBehavior<SubBandDiagramItem>.MeasureBounds(SubBandDiagramItem item, IDesiredDiagram desiredDiagram) {
            return containerLayoutBehavior.MeasureBounds(item, desiredDiagram);
        }
        IMeasureInfo ILayoutBehavior<SubBandDiagramItem>.MeasureInfo(SubBandDiagramItem item, ItemBoundsInfo info, IDesiredDiagram desiredDiagram) {
            return containerLayoutBehavior.MeasureInfo(item, info, desiredDiagram);
        }

        DevExpress.Diagram.Core.InteractiveLayout.ItemsAdjustment ILayoutBehavior<SubBandDiagramItem>.ArrangeNestedItems(SubBandDiagramItem item, ItemAdjustmentInfo info, IMeasuredDiagram measuredDiagram) {
            // Each desired nested item takes its desired bounds, which are adjusted when it is one
            // of the full-width kinds. If an item has no desired bounds, its bounds are computed
            // from the container's padding and the item's anchors. Items still without bounds are
            // dropped before the adjustment is built.
            return item
                .DesiredNestedItems(measuredDiagram)
                .Cast<IDiagramItem>()
                .Select(x => new {
                    x,
                    adjustmentInfo = x
                        .DesiredBoundsInfo(measuredDiagram)
                        .With(boundsInfo => CoerceBoundsInfo((XRDiagramControl)((DesiredDiagram)measuredDiagram).diagram, info, boundsInfo))
                        ?? ContainerLayoutBehaviorHelper.CalculateNestedItemAdjustedBounds(item, info.BoundsInfo, item.DesiredActualPadding(measuredDiagram), x, x.Anchors, AnchorsHelper.AnchorBounds, true)
                })
                .Where(x => x.adjustmentInfo != null)
                .Select(x => new ItemAdjustmentInfo(x.adjustmentInfo, null, false))
                .ToAdjustment(measuredDiagram);
        }

        private ItemBoundsInfo CoerceBoundsInfo(XRDiagramControl control, ItemAdjustmentInfo parentAdjustmentInfo, ItemBoundsInfo boundsInfo) {
            // These bounds are in diagram coordinates, so x comes from the parent's left edge
            // instead of 0. The width is the parent's width minus the right padding, and the
            // rotation angle is reset to 0.
            if(boundsInfo.Item is XRTableOfContentsDiagramItem || boundsInfo.Item is XRPageBreakDiagramItem) {
                var parentBounds = parentAdjustmentInfo.BoundsInfo.DiagramBounds.Rect;
                var boundsrect = boundsInfo.DiagramBounds.Rect;
                var newcontentbounds = new Rect(parentBounds.X, boundsrect.Top, parentBounds.Width - control.RightPadding, boundsrect.Height);
                return new ItemBoundsInfo(boundsInfo.StickyOrientations, boundsInfo.Item, new Rect_Angle(newcontentbounds, 0));
            }
            return boundsInfo;
        }

        RectArea ILayoutBehavior<SubBandDiagramItem>.GetMaxChildBounds(SubBandDiagramItem item, IDiagramItem child, Side side, IMeasuredDiagram measuredDiagram) {
            return containerLayoutBehavior.GetMaxChildBounds(item, child, side, measuredDiagram);
        }

        Size? ILayoutBehavior<SubBandDiagramItem>.GetMinResizingSize(SubBandDiagramItem item, Sides sides, IMeasuredDiagram measuredDiagram) {
            return containerLayoutBehavior.GetMinResizingSize(item, sides, measuredDiagram);
        }
    }
}
