/*
 * Base for the items of bands and sub-bands. It knows the band kind (set before the band object
 * exists for kinds fixed by the item type), keeps the band's layout properties, which convert the
 * band height between report and diagram units, and shows the band icon. Its controller adds the
 * band adorners: the border, the margin mark, the resize mark and, when the band type asks for it,
 * the header on the vertical ruler. Pointer input on the margin and on the header acts on the band
 * through BandDiagramItemInputElement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Diagram.Core.InteractiveLayout;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public abstract class BandDiagramItemBase : XRControlDiagramContainerBase, IXRDiagramContainer, IDiagramContainerBase {
		static readonly DependencyPropertyKey BandKindPropertyKey = DependencyProperty.RegisterReadOnly("BandKind", typeof(BandKind), typeof(BandDiagramItemBase), new PropertyMetadata(default(BandKind)));
		public static readonly DependencyProperty BandKindProperty = BandKindPropertyKey.DependencyProperty;
		public readonly BandLayoutProperties LayoutProperties;
		bool layoutPropertiesBound;
		protected BandDiagramItemBase()
			: base(false) {
			LayoutProperties = new BandLayoutProperties(this);
		}
		public BandKind BandKind {
			get { return (BandKind)GetValue(BandKindProperty); }
		}
		protected void SetBandKind(BandKind bandKind) {
			SetValue(BandKindPropertyKey, bandKind);
		}
		/// <summary>
		/// Controls moved or resized past the band's bottom make the band grow; the band is no
		/// snapping scope of its own.
		/// </summary>
		AdjustBoundaryBehavior IDiagramContainerBase.AdjustBoundsBehavior {
			get { return AdjustBoundaryBehavior.AutoAdjust; }
			set { }
		}
		bool IDiagramContainerBase.IsSnapScope {
			get { return false; }
			set { }
		}
		public new Band XRObject {
			get { return (Band)base.XRObject; }
		}
		public override ImageSource Icon {
			get { return XRDiagramRoot.GetBandIcon(BandKind); }
		}
		protected override void InitializeCore() {
			SetBandKind(XRObject.BandKind);
			base.InitializeCore();
			BindLayoutProperties();
		}
		/// <summary>
		/// Binds the layout properties to the band once; later calls leave the first binding.
		/// </summary>
		protected void BindLayoutProperties() {
			if(layoutPropertiesBound)
				return;
			layoutPropertiesBound = true;
			LayoutProperties.Bind(XRObject);
		}

		public class BandDiagramItemInputElement : DiagramItemInputElement {
			public BandDiagramItemInputElement(BandDiagramItemBase item, ItemInputElementKind kind)
				: base(() => item, kind) {
			}
		}

		protected class BandDiagramItemControllerBase : XRControlDiagramContainerControllerBase {
			public BandDiagramItemControllerBase(BandDiagramItemBase item)
				: base(item) {
			}
			protected new BandDiagramItemBase Item { get { return (BandDiagramItemBase)base.Item; } }
			/// <summary>
			/// Whether the band shows a header with its icon and name on the vertical ruler.
			/// </summary>
			protected virtual bool NeedToCreateHeaderAdorner() {
				return false;
			}
			protected internal override IEnumerable<IAdorner> CreateAdorners() {
				var adorners = base.CreateAdorners().Concat(new IAdorner[] {
					Diagram.CreateAdorner(new BandBorderAdorner(Item)),
					Diagram.CreateAdorner(new BandMarginAdorner(Item)),
				});
				if(NeedToCreateHeaderAdorner())
					adorners = adorners.Concat(new IAdorner[] { Diagram.CreateAdorner(new BandHeaderAdorner(Item)) });
				return adorners.ToList();
			}
		}
	}
	/// <summary>
	/// The header of a band on the vertical ruler: the band's icon and caption, with the mouse
	/// state the template shows. Pointer input on it acts on the band.
	/// </summary>
	public class BandHeaderAdorner : Control<BandHeaderAdorner> {
		public static readonly DependencyProperty DiagramItemProperty = DependencyProperty.Register("DiagramItem", typeof(BandDiagramItemBase), typeof(BandHeaderAdorner), new PropertyMetadata(null));
		public static readonly DependencyProperty MouseStateProperty = DependencyProperty.Register("MouseState", typeof(BandHeaderMouseState), typeof(BandHeaderAdorner), new PropertyMetadata(BandHeaderMouseState.Normal));
		public BandHeaderAdorner(BandDiagramItemBase diagramItem) {
			DiagramItem = diagramItem;
			XRDiagramItemBase.GetDiagram(diagramItem).BindRenderLayerRootAdornerElement(this);
			DiagramInput.SetInputElementFactory(this, () => new BandDiagramItemBase.BandDiagramItemInputElement(diagramItem, ItemInputElementKind.Margin));
			AdornerLayer.SetForceBoundsRounding(this, true);
		}
		public BandDiagramItemBase DiagramItem {
			get { return (BandDiagramItemBase)GetValue(DiagramItemProperty); }
			set { SetValue(DiagramItemProperty, value); }
		}
		public BandHeaderMouseState MouseState {
			get { return (BandHeaderMouseState)GetValue(MouseStateProperty); }
			set { SetValue(MouseStateProperty, value); }
		}
		public ImageSource Icon { get { return DiagramItem.Icon; } }
		public string Caption { get { return DiagramItem.ControlName; } }
		protected override void OnMouseEnter(System.Windows.Input.MouseEventArgs e) {
			base.OnMouseEnter(e);
			if(MouseState == BandHeaderMouseState.Normal)
				MouseState = BandHeaderMouseState.Hover;
		}
		protected override void OnMouseLeave(System.Windows.Input.MouseEventArgs e) {
			base.OnMouseLeave(e);
			if(MouseState == BandHeaderMouseState.Hover)
				MouseState = BandHeaderMouseState.Normal;
		}
		protected override void OnMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e) {
			base.OnMouseLeftButtonDown(e);
			MouseState = BandHeaderMouseState.Focused;
		}
	}
}
