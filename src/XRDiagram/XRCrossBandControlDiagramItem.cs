/*
 * Shows a report control spanning several bands as a diagram item, keeping its layout properties
 * and border bound to the underlying XRCrossBandControl. Initialization binds the layout
 * properties and border width, then derives the item height from the start and end bands. The
 * property grid edits start and end points, width and bands through injected diagram properties.
 * When the diagram layout changes, a nested controller builds one combined adjustment that writes
 * the bands, points and width back, with band changes applied while the control's layout is
 * suspended.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.InteractiveLayout;
using DevExpress.Diagram.Core.InteractiveLayout.Native;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Utils;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public abstract class XRCrossBandControlDiagramItem : XRControlDiagramItem {
		/// <summary>
		/// Created in the constructor and registered for this item before InitializeCore binds them
		/// to the XR object.
		/// </summary>
		public readonly CrossBandControlLayoutProperties LayoutProperties;
		public new XRCrossBandControl XRObject { get { return (XRCrossBandControl) base.XRObject; } }
		/// <summary>
		/// Set through the internal StartBand and EndBand properties and read by the controller
		/// when it computes band and point adjustments.
		/// </summary>
		BandDiagramItem startBand;
		BandDiagramItem endBand;
		protected override void InitializeCore() {
			base.InitializeCore();
			CrossBandControlLayoutPropertiesBinder.Bind(LayoutProperties, XRObject);
			BindDiagramItemToXRObject(() => BorderThickness = new Thickness(XRObject.BorderWidth), () => XRObject.BorderWidth);
			// Size is computed only when both bands are set, because the height calculation reads
			// both bands' positions in the report.
			if (XRObject.StartBand != null && XRObject.EndBand != null)
				Size = GetDiagramItemSize();
		}
		/// <summary>
		/// Height is the start band's part below the start point, plus every band between, plus the
		/// end point's offset. For example, start band 100 high with start Y 30 gives 70, a 50-high
		/// middle band adds 50, and end Y 20 adds 20, for a total of 140. Within one band, the
		/// height is end Y minus start Y.
		/// </summary>
		Size GetDiagramItemSize() {
			if (XRObject.StartBand == XRObject.EndBand)
				return BoundsConverter.ToSize(new System.Drawing.SizeF(XRObject.WidthF, XRObject.EndPointF.Y - XRObject.StartPointF.Y), GetDpi(this));
			float startBandHeight = XRObject.StartBand.HeightF - XRObject.StartPointF.Y;
			int startBandIndex = Report.XRObject.AllBands.IndexOf(XRObject.StartBand);
			int endBandIndex = Report.XRObject.AllBands.IndexOf(XRObject.EndBand);
			float height = startBandHeight + XRObject.EndPointF.Y;
			// Only bands strictly between start and end add their full height; if the end band
			// does not come after the start band in AllBands, the loop adds nothing.
			for (int i = startBandIndex + 1; i < endBandIndex; i++)
				height += Report.XRObject.AllBands[i].HeightF;
			return BoundsConverter.ToSize(new System.Drawing.SizeF(XRObject.WidthF, height), GetDpi(this));
		}
		/// <summary>
		/// Left empty, so no anchor binding is set up for cross-band items.
		/// </summary>
		protected override void BindAnchorsProperty() { }
		protected XRCrossBandControlDiagramItem()
			: base(false) {
			LayoutProperties = new CrossBandControlLayoutProperties(this);
			SetLayoutProperties(this, LayoutProperties);
		}
		protected override IEnumerable<PropertyDescriptor> GetEditableProperties() {
			// Wraps StartPointFloat, EndPointFloat and WidthF with diagram-level properties, and
			// replaces StartBand and EndBand with band-location properties, so the grid edits them
			// in diagram terms.
			var properties = DiagramItemPropertyHelper.InjectProperty(
				DiagramItemPropertyHelper.InjectProperty(base.GetEditableProperties(), XRDiagramItemProperties.StartPointFProperty, ExpressionHelper.GetPropertyName((XRCrossBandControl x) => x.StartPointFloat)),
				XRDiagramItemProperties.EndPointFProperty, ExpressionHelper.GetPropertyName((XRCrossBandControl x) => x.EndPointFloat));
			return CrossBandControlBandLocationPropertyExtensions.InjectBandLocationProperty(CrossBandControlBandLocationPropertyExtensions.InjectBandLocationProperty(DiagramItemPropertyHelper.InjectProperty(properties, XRDiagramItemProperties.WidthFProperty, ExpressionHelper.GetPropertyName((XRCrossBandControl x) => x.WidthF)), XRDiagramItemProperties.StartBandProperty, ExpressionHelper.GetPropertyName((XRCrossBandControl x) => x.StartBand)), 
				 XRDiagramItemProperties.EndBandProperty, ExpressionHelper.GetPropertyName((XRCrossBandControl x) => x.EndBand));
		}
		static IEnumerable<PropertyDescriptor> InjectBandLocationProperties(IEnumerable<PropertyDescriptor> originalProperties, PropertyDescriptor bandLocationProperty, string propertyName) {
			PropertyDescriptor propertyDescriptor = originalProperties.FirstOrDefault(x => String.Equals(x.Name, propertyName, StringComparison.Ordinal));
			if (propertyDescriptor == null)
				return originalProperties;
			CrossBandControlBandLocationProperty property = new CrossBandControlBandLocationProperty(bandLocationProperty, propertyDescriptor);
			return originalProperties.Except(propertyDescriptor.Yield()).Concat(property.Yield<PropertyDescriptor>());
		}
		internal BandDiagramItem StartBand { 
			get { return startBand; }
			set { startBand = value; }
		}
		internal BandDiagramItem EndBand {
			get { return endBand; }
			set { endBand = value; }
		}
		protected override XRDiagramItemControllerBase CreateXRItemController() {
			return new XRCrossBandControlDiagramItemController(this);
		}
		protected class XRCrossBandControlDiagramItemController : XRDiagramItemControllerBase {
			public XRCrossBandControlDiagramItemController(IDiagramItem item)
				: base(item) {
			}
			public new XRCrossBandControlDiagramItem Item { get { return (XRCrossBandControlDiagramItem) base.Item; } }
			internal override IAdjustment CreateLayoutAdjustment(Rect_Angle diagramBounds, IActualPaddingInfo actualPadding, IMeasuredDiagram measuredDiagram) {
				// Adjustments run as one unit: both bands first, then both points, then width,
				// then the base adjustments.
				return new CombinedAdjustment(new IAdjustment[] {
					new BandAdjustment(Item, XRDiagramItemProperties.StartBandProperty,
					() => Item.StartBand.Return(x => x.With(m => m.XRObject as Band), () => null)),
					new BandAdjustment(Item, XRDiagramItemProperties.EndBandProperty,
					() => Item.EndBand.Return(x => x.With(m => m.XRObject as Band), () => null)),
					new PointAdjustment(Item, XRDiagramItemProperties.StartPointProperty, () => diagramBounds.Rect.Top >= 0 ? Item.StartBand.GetItemRelativeRect(diagramBounds.Rect).Location  : new Point(diagramBounds.Rect.X, 0)),
					new PointAdjustment(Item, XRDiagramItemProperties.EndPointProperty, () => TranslatePoint(diagramBounds.Rect.BottomLeft, Item.EndBand)),
					new DoubleAdjustment(Item, XRDiagramItemProperties.WidthProperty, () => 
						Item.ParentItem().GetItemRelativeRect(diagramBounds.Rect).Width),
						base.CreateLayoutAdjustment(diagramBounds, actualPadding, measuredDiagram) });
			}
			/// <summary>
			/// Returns (0,0) when there is no band; otherwise the root diagram item translates the
			/// point into the band's coordinates.
			/// </summary>
			static Point TranslatePoint(Point diagramPoint, BandDiagramItem relativeTo) {
				if(relativeTo == null)
					return default(Point);
				var root = (XRDiagramRoot) relativeTo.GetRootDiagram().RootItem();
				return root.TranslatePoint(diagramPoint, relativeTo);
			}
			Band StartBandValue { get { return Item.StartBand.Return(x => x.With(m => m.XRObject as Band), () => null); } }
			Band EndBandValue { get { return Item.EndBand.Return(x => x.With(m => m.XRObject as Band), () => null); } }
			/// <summary>
			/// Sets a band property of the item to the band returned by getBand, reporting a change
			/// only when it differs from the current value.
			/// </summary>
			public sealed class BandAdjustment : IAdjustment {
				readonly XRCrossBandControlDiagramItem item;
				readonly PropertyDescriptor property;
				readonly Func<Band> getBand;
				public BandAdjustment(XRCrossBandControlDiagramItem item, PropertyDescriptor property, Func<Band> getBand) {
					this.item = item;
					this.property = property;
					this.getBand = getBand;
				}
				bool IAdjustment.HasChanges {
					// Compares by reference, because the property value is returned as object.
					get { return getBand() != property.GetValue(item); }
				}
				void IAdjustment.Apply(ITransaction transaction) {
					// The first step suspends layout on do and resumes it on undo. The second step
					// resumes on do and suspends on undo. So in both directions, the band property
					// changes while the control's layout is suspended.
					transaction.Execute(new DiagramItemFinder(item), finder => {
						GetXRControl(finder).Do(x => x.SuspendLayout());
						return finder;
					}, finder => {
						GetXRControl(finder).Do(x => x.ResumeLayout());
						return finder;
					});
					// The band is fetched again here, so it reflects the state at apply time.
					transaction.SetItemProperty(item, getBand(), property);
					transaction.Execute(new DiagramItemFinder(item), finder => {
						GetXRControl(finder).Do(x => x.ResumeLayout());
						return finder;
					}, finder => {
						GetXRControl(finder).Do(x => x.SuspendLayout());
						return finder;
					});
				}
				IEnumerable<IDiagramItem> IAdjustment.Items {
					get {
						yield return item;
					}
				}
				/// <summary>
				/// Yields null when the finder finds no XR diagram item, and the Do calls above
				/// then do nothing.
				/// </summary>
				static XRControl GetXRControl(DiagramItemFinder finder) {
					var xrControlDiagramItem = finder.FindItem() as IXRDiagramItem;
					return xrControlDiagramItem.With(x => (XRControl)x.XRObject);
				}
			}
			internal override void OnDeleting(IDesiredDiagram desiredDiagram) {
				base.OnDeleting(desiredDiagram);
			}
		}
	}
}
