/*
 * Pairs a diagram tool with an XRDiagramControl instance.
 */
using DevExpress.Diagram.Core;
namespace DevExpress.Xpf.Reports.UserDesigner.Toolbox {
	public interface IXRTool {
		DiagramTool Tool { get; }
		DevExpress.Xpf.Reports.UserDesigner.XRDiagram.XRDiagramControl Diagram { get; }
	}
}
