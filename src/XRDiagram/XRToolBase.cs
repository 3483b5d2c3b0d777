/*
 * Base classes for toolbox tools. A tool needs a non-null diagram, item creation is routed to
 * CreateItemOverride, and IXRTool exposes the stored diagram and the tool itself.
 * XRControlToolBase also records the report control type it creates.
 */
using System;
using DevExpress.Diagram.Core;
using DevExpress.Utils;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Toolbox;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public abstract class XRToolBase: ItemTool, IXRTool {
		readonly XRDiagramControl diagram;
		public XRToolBase(XRDiagramControl diagram) {
			Guard.ArgumentNotNull(diagram, "diagram");
			this.diagram = diagram;
		}
		/// <summary>
		/// Sealed, so subclasses create items only through CreateItemOverride. The diagram argument
		/// is cast, not the stored field, so a diagram that is not an XRDiagramControl throws
		/// InvalidCastException.
		/// </summary>
		protected override sealed IDiagramItem CreateItemCore(IDiagramControl diagram, ItemUsage itemUsageKind) {
			return CreateItemOverride((XRDiagramControl)diagram);
		}
		protected abstract DiagramItem CreateItemOverride(XRDiagramControl diagram);
		XRDiagramControl IXRTool.Diagram {
			get { return diagram; }
		}
		DiagramTool IXRTool.Tool {
			get { return this; }
		}
	}
	public abstract class XRControlToolBase : XRToolBase {
		public XRControlToolBase(Type type, XRDiagramControl diagram)
			: base(diagram) {
				XRObjectType = type;
		}
		public Type XRObjectType { get; private set; }
	}
}
