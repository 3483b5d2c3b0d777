/*
 * Defines a diagram container that lays out its children as a list. Its controller supplies list
 * layout traits, and the item carries an Orientation property and cannot be rotated.
 */
using System.Windows;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.InteractiveLayout;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.UI.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public abstract class XRDiagramList : XRControlDiagramContainerBase, IDiagramList {
		const OrientationKind DefaultOrientation = OrientationKind.Vertical;
		public static readonly DependencyProperty OrientationProperty;
		public XRDiagramList()
			: base(false) {
		}
		static XRDiagramList() {
			// Registers Orientation with a Vertical default and overrides CanRotate to false for
			// all list items.
			DependencyPropertyRegistrator<XRDiagramList>.New()
				.Register(d => d.Orientation, out OrientationProperty, OrientationKind.Vertical)
				.OverrideMetadata(CanRotateProperty, false)
				.OverrideDefaultStyleKey();
		}
		protected override XRDiagramItemControllerBase CreateXRItemController() {
			return new XRDiagramListController(this);
		}
		public OrientationKind Orientation {
			get { return (OrientationKind)GetValue(OrientationProperty); }
			set { SetValue(OrientationProperty, value); }
		}
		protected class XRDiagramListController : XRControlDiagramContainerControllerBase {
			public XRDiagramListController(XRDiagramList item)
				: base(item) {
			}
			/// <summary>
			/// Narrows the base Item to XRDiagramList so that list members can be reached without
			/// casting.
			/// </summary>
			public new XRDiagramList Item {
				get { return (XRDiagramList)base.Item; }
			}
			/// <summary>
			/// Pairs the item, seen as IDiagramList, with a ListLayoutBehavior to drive how the
			/// children are arranged.
			/// </summary>
			internal override LayoutTraits GetLayoutTraits() {
				return LayoutTraits.Create<IDiagramList>(Item, new ListLayoutBehavior());
			}
		}
	}
}
