/*
 * Defines an abstract diagram root item that owns a collection of nested diagram items and keeps
 * them registered as its logical children. Its controller allows deletion and supplies an input
 * element whose hit testing converts a diagram point to item-relative coordinates, then asks a
 * settable callback which item to act on, falling back to the root itself.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	using System;
	using System.Collections.Generic;
	using System.Windows;
	using System.Windows.Input;
	using DevExpress.Diagram.Core;
	using DevExpress.Diagram.Core.Native;
	using DevExpress.Mvvm.Native;
	using DevExpress.Xpf.Diagram;
	using DevExpress.Xpf.Reports.UserDesigner.Native;
	public abstract class XRDiagramLogicRootItem : SimpleXRControlDiagramItemBase {
		readonly DiagramItemCollection items;
		public XRDiagramLogicRootItem()
			: base(false) {
			items = CreateDiagramItemCollection();
			// The collection must exist before syncing starts, because the helper adds or removes
			// logical children as items enter or leave it.
			SyncLogicalItemsHelper.StartSync(this, items, x => AddLogicalChild(x), x => RemoveLogicalChild(x));
		}
		public DiagramItemCollection Items { get { return items; } }
		/// <summary>
		/// Returns the same collection instance as Items.
		/// </summary>
		protected internal override IList<DiagramItem> NestedItems { get { return items; } }
		public Func<Point, Option<Cursor>> HighlightItemAtCallback { get; set; }
		public Func<Point, DiagramItem> SelectItemAtCallback { get; set; }
		protected override XRDiagramItemControllerBase CreateXRItemController() { return new XRDiagramLogicRootItemController(this); }
		protected class XRDiagramLogicRootItemController : XRControlDiagramItemController {
			public XRDiagramLogicRootItemController(XRDiagramLogicRootItem item)
				: base(item) {
			}
			internal override bool CanDeleteCore() { return true; }
			protected internal override DevExpress.Diagram.Core.Native.IInputElement CreateInputElement(ItemInputElementKind kind) { return new LogicRootItemInputElement(() => Item, kind); }
		}
		protected class LogicRootItemInputElement : DiagramItemInputElement {
			public LogicRootItemInputElement(Func<DiagramItem> getItem, ItemInputElementKind kind) : base(getItem, kind) {}
			protected XRDiagramLogicRootItem Item { get { return (XRDiagramLogicRootItem)base.Item; } }
			internal override IDiagramItem GetActualItem(Point diagramPoint) {
				// The selection callback receives coordinates relative to this item, not the
				// diagram.
				var itemPoint = ((IDiagramItem)Item).GetItemRelativePosition(diagramPoint);
				return Item.SelectItemAtCallback.Return(x => x(itemPoint), () => Item);
			}
		}
	}
}
