namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	using DevExpress.Utils;
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

	public class XRDiagramContextMenuItemsData : ImmutableObject {
		readonly XRDiagramControl diagram;

		public XRDiagramContextMenuItemsData(XRDiagramControl diagram) {
			this.diagram = diagram;
		}
		public XRDiagramControl Diagram { get { return diagram; } }
	}
}
