/*
 * Pointer tool tied to one report diagram control, returning that diagram and itself through
 * IXRTool.
 */
using DevExpress.Diagram.Core;
using DevExpress.Xpf.Reports.UserDesigner.Toolbox;
using DevExpress.Utils;
using DevExpress.XtraReports.UI;
using System.Windows;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class XRPoinerTool : PointerTool, IXRTool {
		readonly XRDiagramControl diagram;
		public XRPoinerTool(XRDiagramControl diagram) {
			// A null diagram is rejected here.
			Guard.ArgumentNotNull(diagram, "diagram");
			this.diagram = diagram;
		}
		XRDiagramControl IXRTool.Diagram { get { return diagram; } }
		DiagramTool IXRTool.Tool { get { return this; } }
	}
}
