/*
 * Finds the report object behind a diagram item. It keeps that item's diagram finder, and each
 * FindItem call casts the found diagram item's XRObject to T.
 */
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class ComponentItemFinder<T> : IItemFinder<T> {
		readonly DiagramItemFinder diagramFinder;
		public ComponentItemFinder(XRDiagramItem diagramItem) {
			Guard.ArgumentNotNull(diagramItem, "diagramItem");
			diagramFinder = ((IDiagramItem)diagramItem).GetFinder();
		}
		public T FindItem() {
			var foundComponent = (IXRDiagramItem)diagramFinder.FindItem();
			return (T)foundComponent.XRObject;
		}
	}
}
