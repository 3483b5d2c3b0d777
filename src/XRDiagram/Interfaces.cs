/*
 * Three diagram contracts: a container with items, an item wrapping an object, and a component
 * item with a settable name.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	using DevExpress.Xpf.Diagram;

	public interface IXRDiagramContainer : DevExpress.Diagram.Core.IDiagramItem {
		DiagramItemCollection Items { get; }
	}

	public interface IXRDiagramItem {
		object XRObject { get; }
	}

	public interface IXRComponentDiagramItem : IXRDiagramItem {
		string ControlName { get; set; }
	}
}
