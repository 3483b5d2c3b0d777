/*
 * The controller of items that contain report controls (panels, table cells, lists, bands). A
 * control is dropped into or pasted onto a container only when the container accepts it.
 */
using DevExpress.Diagram.Core;
using DevExpress.Xpf.Diagram;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	partial class XRControlDiagramContainerBase {
		protected class XRControlDiagramContainerControllerBase : XRDiagramItemController {
			public XRControlDiagramContainerControllerBase(XRControlDiagramContainerBase item)
				: base(item) {
			}
			protected new XRControlDiagramContainerBase Item { get { return (XRControlDiagramContainerBase)base.Item; } }
			/// <summary>
			/// Whether the item may become a child of this container.
			/// </summary>
			public bool CanAddChild(IDiagramItem item) {
				var diagramItem = item as DiagramItem;
				return diagramItem != null && Item.CanAddItem(diagramItem);
			}
		}
	}
}
