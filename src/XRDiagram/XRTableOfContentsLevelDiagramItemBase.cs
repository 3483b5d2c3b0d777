/*
 * Base design-surface item for a table-of-contents title or level. It attaches a layout-properties
 * object to the item, writes height edits back to the report object, and exposes height as an
 * editable property. Its controller pins the item in place and sizes it from the owning table of
 * contents. Copy, move and delete are switched off, so the item changes only through its owner.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.InteractiveLayout;
using DevExpress.Diagram.Core.InteractiveLayout.Native;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public abstract class XRTableOfContentsLevelDiagramItemBase: XRObjectDiagramItem {
		static XRTableOfContentsLevelDiagramItemBase() {
			DependencyPropertyRegistrator<XRTableOfContentsLevelDiagramItemBase>.New()
				.OverrideMetadata(DefaultStyleKeyProperty, null)
				.OverrideMetadata(DiagramItem.CanCopyProperty, false)
				.OverrideMetadata(DiagramItem.CanMoveProperty, false)
				.OverrideMetadata(DiagramItem.CanDeleteProperty, false);
		}
		public readonly XRTableOfContentsLevelLayoutProperties LayoutProperties;
		public XRTableOfContentsLevelBase XRObject { get { return (XRTableOfContentsLevelBase)base.XRObject; } }
		public XRTableOfContentsDiagramItem TableOfContents { get { return (XRTableOfContentsDiagramItem)ModelOwner; } }
		/// <summary>
		/// Registers the layout properties on the item so layout code reads this item's level
		/// height from them.
		/// </summary>
		public XRTableOfContentsLevelDiagramItemBase() {
			LayoutProperties = new XRTableOfContentsLevelLayoutProperties(this);
			XRDiagramItemBase.SetLayoutProperties(this, LayoutProperties);
		}
		protected override void InitializeCore() {
			base.InitializeCore();
			BindToXRObject();
		}
		/// <summary>
		/// A OneWayToSource binding pushes the target's current value into the source as soon as it
		/// is set. Without this step, XRObject.Height would be overwritten with the default
		/// LevelHeightF. The original height is saved first and assigned back, which also sends it
		/// through the binding.
		/// </summary>
		void BindToXRObject() {
			var originalLevelHeightF = XRObject.Height;
			var binding = new Binding(BindableBase.GetPropertyName(() => XRObject.Height)) {
				Source = XRObject,
				Mode = BindingMode.OneWayToSource
			};
			BindingOperations.SetBinding(LayoutProperties, XRTableOfContentsLevelLayoutProperties.LevelHeightFProperty, binding);
			LayoutProperties.LevelHeightF = originalLevelHeightF;
		}
		protected override XRDiagramItemControllerBase CreateXRItemController() {
			return new XRTableOfContentsLevelBaseDiagramItemController(this);
		}
		protected override IEnumerable<PropertyDescriptor> GetEditableProperties() {
			return DiagramItemPropertyHelper.InjectProperty(base.GetEditableProperties(), XRDiagramItemProperties.TableOfContentsLevelHeightFProperty, "Height");
		}
		protected class XRTableOfContentsLevelBaseDiagramItemController: XRDiagramItemControllerBase {
			protected XRTableOfContentsLevelDiagramItemBase Item { get { return (XRTableOfContentsLevelDiagramItemBase)base.Item; } }
			public XRTableOfContentsLevelBaseDiagramItemController(XRTableOfContentsLevelDiagramItemBase item) : base(item) { }
			/// <summary>
			/// Adds an XRAdorner on top of the base adorners. It is not hit-test visible, so it
			/// never takes mouse input meant for the item.
			/// </summary>
			protected internal override System.Collections.Generic.IEnumerable<DevExpress.Diagram.Core.IAdorner> CreateAdorners() {
				return base.CreateAdorners().Concat(new IAdorner[] { 
					Diagram.CreateAdorner(
						new XRAdorner(Item) { IsHitTestVisible = false })
				});
			}
			/// <summary>
			/// During resizing, the bottom edge auto-adjusts, the right edge has no boundary
			/// behavior, and the top and left edges cannot go out of bounds.
			/// </summary>
			internal override AdjustBoundaryBehavior GetAdjustBoundaryBehavior(Side side) {
				switch(side) {
					case Side.Bottom:
						return AdjustBoundaryBehavior.AutoAdjust;
					case Side.Right:
						return AdjustBoundaryBehavior.None;
					default:
						return AdjustBoundaryBehavior.DisableOutOfBounds;
				}
			}
			/// <summary>
			/// The level height follows the height of the diagram bounds; the base adjustment is
			/// then applied alongside it.
			/// </summary>
			internal override IAdjustment CreateLayoutAdjustment(Rect_Angle diagramBounds, IActualPaddingInfo actualPadding, IMeasuredDiagram measuredDiagram) {
				var baseAdjustment = base.CreateLayoutAdjustment(diagramBounds, actualPadding, measuredDiagram);
				return new CombinedAdjustment(
					new DoubleAdjustment(Item, XRDiagramItemProperties.TableOfContentsLevelHeightProperty, () => diagramBounds.Rect.Height),
					baseAdjustment);
			}
			/// <summary>
			/// After the base layout runs, a parented item keeps its top-left corner, takes the
			/// table of contents' actual width and uses its own LevelHeight. For example, with a
			/// width of 650 and a level height of 23, the item at (10, 40) gets the bounds (10, 40,
			/// 650, 23).
			/// </summary>
			protected override void UpdateLayout() {
				base.UpdateLayout();
				if(ParentItem != null) {
					Item.SetBounds(new Rect(Item.ActualBounds().TopLeft, 
						new Size(
							XRTableOfContentsDiagramItem.GetActualTableOfContentsWidth(Item.TableOfContents), 
							Item.LayoutProperties.LevelHeight
						)));
				}
			}
		}
	}
}
