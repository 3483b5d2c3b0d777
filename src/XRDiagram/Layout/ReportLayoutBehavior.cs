/*
 * Lays out a report diagram item by stacking its bands top to bottom at the report's width and
 * sizing each cross-band control to run from a point in its start band to a point in its end band.
 * UpdateLayout applies this directly to current bounds. MeasureBounds and ArrangeNestedItems
 * instead compute desired bounds for interactive layout. There, bands are arranged first, and each
 * cross-band control then gets new start and end bands chosen from its desired position. The
 * report's desired height is the sum of its bands' heights.
 */
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.InteractiveLayout;
using DevExpress.Diagram.Core.InteractiveLayout.Native;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout {
	public sealed class ReportLayoutBehavior : ILayoutBehavior<IDiagramItem> {
		/// <summary>
		/// Bands are stacked in nested-item order from y = 0, so bands of heights 50 and 120 get
		/// tops 0 and 50. Cross-band controls are placed afterwards, and the cast below requires
		/// item to be an XtraReportDiagramItem.
		/// </summary>
		void ILayoutBehavior<IDiagramItem>.UpdateLayout(IDiagramItem item) {
			var bandTop = 0.0d;
			foreach(var band in item.NestedItems.OfType<BandDiagramItem>()) {
				band.SetBounds(new Rect(new Point(0, bandTop), new Size(item.ActualDiagramBounds().Width, band.ActualDiagramBounds().Height)));
				bandTop += band.ActualDiagramBounds().Height;
			}
			var reportItem = (XtraReportDiagramItem)item;
			var dpi = XRDiagramItemBase.GetDpi(reportItem);
			foreach(var crossBand in item.NestedItems.OfType<XRCrossBandControlDiagramItem>()) {
				// A control with no parent only takes its width from its layout properties and is
				// not positioned.
				if(crossBand.ParentItem() == null) {
					crossBand.Width = crossBand.LayoutProperties.Width;
					continue;
				}
				// Without both a start and an end band, the control keeps its current bounds.
				if(crossBand.LayoutProperties.StartBand == null || crossBand.LayoutProperties.EndBand == null) {
					crossBand.SetBounds(crossBand.ActualDiagramBounds());
					continue;
				}
				// The band, point and width values of the underlying XRObject are copied into the
				// diagram properties before the bounds are derived from them.
				XRDiagramItemProperties.StartBandProperty.SetValue(crossBand, crossBand.XRObject.StartBand);
				XRDiagramItemProperties.EndBandProperty.SetValue(crossBand, crossBand.XRObject.EndBand);
				XRDiagramItemProperties.StartPointFProperty.SetValue(crossBand, new DevExpress.Utils.PointFloat(crossBand.XRObject.StartPointF));
				XRDiagramItemProperties.EndPointFProperty.SetValue(crossBand, new DevExpress.Utils.PointFloat(crossBand.XRObject.EndPointF));
				XRDiagramItemProperties.WidthFProperty.SetValue(crossBand, crossBand.XRObject.WidthF);
				var startBandItem = (BandDiagramItem)reportItem.Factory.GetModel(crossBand.XRObject.StartBand);
				// Points are converted to diagram units with dpi and translated from band
				// coordinates into report coordinates. A start Y of 40 and an end Y of 190 give a
				// height of 150.
				var startPointDiagram = startBandItem.TranslatePoint(crossBand.XRObject.StartPointF.ToPoint(dpi), reportItem);
				var endBandItem = (BandDiagramItem)reportItem.Factory.GetModel(crossBand.XRObject.EndBand);
				var widthDiagram = crossBand.XRObject.WidthF.ToDouble(dpi);
				var heightDiagram = (endBandItem.TranslatePoint(crossBand.XRObject.EndPointF.ToPoint(dpi), reportItem).Y - startPointDiagram.Y);
				crossBand.SetBounds(new Rect(startPointDiagram, new Size(widthDiagram, heightDiagram)));
			}
		}
		/// <summary>
		/// Bands without desired bounds count with their actual height. X is fixed at 0, while Y
		/// and width come from the current bounds.
		/// </summary>
		ItemBoundsInfo ILayoutBehavior<IDiagramItem>.MeasureBounds(IDiagramItem item, IDesiredDiagram desiredDiagram) {
			var bandsHeights = item.DesiredNestedItems(desiredDiagram)
				.OfType<BandDiagramItem>()
				.Select(nestedItem => nestedItem.DesiredBounds(x => x.Rect.Height, () => nestedItem.ActualDiagramBounds().Height, desiredDiagram))
				.Sum();
			return new ItemBoundsInfo(Orientations.None, item, new Rect_Angle(new Rect(0, item.ActualDiagramBounds().Y, item.ActualDiagramBounds().Width, bandsHeights)));
		}
		IMeasureInfo ILayoutBehavior<IDiagramItem>.MeasureInfo(IDiagramItem item, ItemBoundsInfo info, IDesiredDiagram desiredDiagram) {
			return null;
		}
		ItemsAdjustment ILayoutBehavior<IDiagramItem>.ArrangeNestedItems(IDiagramItem item, ItemAdjustmentInfo info, IMeasuredDiagram measuredDiagram) {
			// ToArray builds the band adjustments before ArrangeCrossBands reassigns each
			// control's start and end bands.
			var bandsAdjustment = ArrangeBands(item.DesiredNestedItems(measuredDiagram).OfType<BandDiagramItem>(), item, info, measuredDiagram).ToArray();
			var crossBandsAdjustment = ArrangeCrossBands(item.DesiredNestedItems(measuredDiagram).OfType<XRCrossBandControlDiagramItem>(), item, info.BoundsInfo, measuredDiagram);
			return bandsAdjustment.Concat(crossBandsAdjustment).ToAdjustment(measuredDiagram);
		}
		/// <summary>
		/// Each band takes the width from info and its desired height, or its actual height if it
		/// has none. The running offset stacks the bands, and the adjustments are produced lazily.
		/// </summary>
		IEnumerable<ItemAdjustmentInfo> ArrangeBands(IEnumerable<BandDiagramItem> bands, IDiagramItem item, ItemAdjustmentInfo info, IMeasuredDiagram measuredDiagram) {
			var offSet = 0.0;
			foreach(var band in bands) {
				var bandBoundsInfo = band.DesiredBoundsInfo(measuredDiagram);
				var desiredBounds = new Rect(new Point(0.0, offSet), new Size(info.BoundsInfo.DiagramBounds.Rect.Width, bandBoundsInfo.Return(x => x.DiagramBounds.Rect.Height, () => band.ActualDiagramBounds().Height)));
				offSet += desiredBounds.Height;
				var boundsInfo = new ItemBoundsInfo(Orientations.Vertical, band, new Rect_Angle(desiredBounds));
				yield return new ItemAdjustmentInfo(boundsInfo, null, false);
			}
		}
		/// <summary>
		/// Start and end bands are assigned eagerly for every control. Only controls that have
		/// desired bounds yield an adjustment.
		/// </summary>
		IEnumerable<ItemAdjustmentInfo> ArrangeCrossBands(IEnumerable<XRCrossBandControlDiagramItem> crossBands, IDiagramItem item, ItemBoundsInfo boundsInfo, IMeasuredDiagram measuredDiagram) {
			var behavior = new DevExpress.Diagram.Core.InteractiveLayout.Native.ContainerLayoutBehavior();
			crossBands.ForEach(crossBand => {
				crossBand.StartBand = FindStartBand(crossBand, item.DesiredNestedItems(measuredDiagram).OfType<BandDiagramItem>(), measuredDiagram);
				crossBand.EndBand = FindEndBand(crossBand, item.DesiredNestedItems(measuredDiagram).OfType<BandDiagramItem>(), measuredDiagram);
			});
			var crossBandsBoundsInfo = crossBands.Select(x => x.DesiredBoundsInfo(measuredDiagram)).Where(x => x != null);
			return crossBandsBoundsInfo.Select(x => new ItemAdjustmentInfo(x, null, true));
		}
		/// <summary>
		/// Nested bands are searched too, skipping parentless and DetailReport bands. With bands
		/// spanning 0–50 and 50–170, a control top of 50 picks the second band, because the top
		/// edge is inclusive. If no band contains the top, the first band is used.
		/// </summary>
		static BandDiagramItem FindStartBand(XRCrossBandControlDiagramItem item, IEnumerable<BandDiagramItem> allBands, IMeasuredDiagram measuredDiagram) {
			var bounds = item.DesiredBoundsInfo(measuredDiagram).Return(x => x.DiagramBounds.Rect, () => item.ActualDiagramBounds());
			var bands = allBands.Flatten(x => x.DesiredNestedItems(measuredDiagram).OfType<BandDiagramItem>()).Where(x => x.ParentItem() != null && x.BandKind != XtraReports.UI.BandKind.DetailReport);
			var resultByTop = bands.LastOrDefault(x => x.ActualDiagramBounds().Top <= bounds.Top && x.ActualDiagramBounds().Bottom > bounds.Top);
			return resultByTop ?? bands.FirstOrDefault();
		}
		/// <summary>
		/// This mirrors FindStartBand using the control's bottom, but here the band's top is
		/// exclusive and its bottom inclusive. A bottom of 50 picks the 0–50 band. If no band
		/// contains the bottom, the last band is used.
		/// </summary>
		static BandDiagramItem FindEndBand(XRCrossBandControlDiagramItem item, IEnumerable<BandDiagramItem> allBands, IMeasuredDiagram measuredDiagram) {
			var bounds = item.DesiredBoundsInfo(measuredDiagram).Return(x => x.DiagramBounds.Rect, () => item.ActualDiagramBounds());
			var bands = allBands.Flatten(x => x.DesiredNestedItems(measuredDiagram).OfType<BandDiagramItem>()).Where(x => x.ParentItem() != null && x.BandKind != XtraReports.UI.BandKind.DetailReport);
			var resultByTop = bands.LastOrDefault(x => x.ActualDiagramBounds().Top < bounds.Bottom && x.ActualDiagramBounds().Bottom >= bounds.Bottom);
			return resultByTop ?? bands.LastOrDefault();
		}
		/// <summary>
		/// Children are not limited by the report on any side.
		/// </summary>
		RectArea ILayoutBehavior<IDiagramItem>.GetMaxChildBounds(IDiagramItem item, IDiagramItem child, Side side, IMeasuredDiagram measuredDiagram) {
			return RectArea.Infinite;
		}
		/// <summary>
		/// No minimum size is enforced when resizing.
		/// </summary>
		Size? ILayoutBehavior<IDiagramItem>.GetMinResizingSize(IDiagramItem item, Sides sides, IMeasuredDiagram measuredDiagram) {
			return null;
		}
	}
}
