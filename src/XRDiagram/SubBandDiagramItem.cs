/*
 * Diagram item for a SubBand. It is resizable and lists the sub-band's controls as its children in
 * reverse order. Its own controller copies the layout band height into Height before the base
 * layout runs. The controller also builds a layout adjustment that sets the band height from the
 * diagram bounds together with the base adjustment.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	using System.Collections.Generic;
	using System.Windows;
	using DevExpress.Diagram.Core.Native.Types;
	using DevExpress.Diagram.Core;
	using DevExpress.Diagram.Core.GeometryAdorners;
	using DevExpress.Diagram.Core.Layout.Native;
	using System.Collections;
	using System.Windows.Data.Native;
	using DevExpress.Mvvm.Native;
	using AppClipboard;
	using ClipboardFormatBinding;
	using DevExpress.Diagram.Core.Native.Geometry;
	using DevExpress.Diagram.Core.Native;
	using DevExpress.Mvvm;
	using DevExpress.Xpf.Reports.UserDesigner.Native;
	using DevExpress.Xpf.Diagram;
	using DevExpress.Xpf.Reports.UserDesigner.Native.Clipboard;
	using DevExpress.Mvvm.NativeInterfaces;
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout;
	using DevExpress.XtraReports.UI;
	using System.Linq.Expressions;
	using DevExpress.Diagram.Core.InteractiveLayout;
	using DevExpress.Diagram.Core.InteractiveLayout.Native;
	using DevExpress.Mvvm.UI.Native;

	public class SubBandDiagramItem : BandDiagramItemBase {
		public new SubBand XRObject {
			get { return (SubBand)base.XRObject; }
		}
		public SubBandDiagramItem() {
			// The item's own LayoutProperties are attached at construction, so they already exist
			// when InitializeCore binds them.
			XRDiagramItemBase.SetLayoutProperties(this, LayoutProperties);
		}
		static SubBandDiagramItem() {
			// Unlike the fixed component items, sub-bands can be resized by the user.
			DependencyPropertyRegistrator<SubBandDiagramItem>.New()
				.OverrideMetadata(CanResizeProperty, true);
		}
		protected override void InitializeCore() {
			base.InitializeCore();
			// Binding runs after base initialization, once the report object is attached.
			BindLayoutProperties();
		}
		protected override XRDiagramItemControllerBase CreateXRItemController() {
			return new SubBandController(this);
		}
		protected override IList<XRControl> GetComponentCollection() {
			// Wraps the sub-band's own Controls collection, so the item's children always come
			// from that collection.
			return ListAdapter<XRControl>.FromObjectList(XRObject.Controls);
		}
		/// <summary>
		/// The controls are presented in the reverse of their collection order.
		/// </summary>
		protected override bool ReverseItemsOrder { get { return true; } }
		protected class SubBandController : BandDiagramItemControllerBase {
			public SubBandController(SubBandDiagramItem item) : base(item) { }
			protected new SubBandDiagramItem Item { get { return (SubBandDiagramItem)base.Item; } }
			protected override void UpdateLayout() {
				// Height is copied from the layout band height before the base pass, so that pass
				// works with the current height.
				Item.Height = Item.LayoutProperties.BandHeight;
				base.UpdateLayout();
			}
			internal override LayoutTraits GetLayoutTraits() {
				return LayoutTraits.Create(Item, new SubBandLayoutBehavior());
			}
			internal override IAdjustment CreateLayoutAdjustment(Rect_Angle diagramBounds, IActualPaddingInfo actualPadding, IMeasuredDiagram measuredDiagram) {
				var baseAdjustmnet = base.CreateLayoutAdjustment(diagramBounds, actualPadding, measuredDiagram);
				// The band-height part takes the height of the diagram bounds. For example, bounds
				// 120 units high set BandHeight to 120, and this is applied together with the base
				// adjustment.
				return new CombinedAdjustment(
					new DoubleAdjustment(Item, XRDiagramItemProperties.BandHeightProperty, () => diagramBounds.Rect.Height),
					baseAdjustmnet
				);
			}
			protected override bool NeedToCreateHeaderAdorner() {
				// Sub-bands always get a header adorner.
				return true;
			}
		}
	}
}
