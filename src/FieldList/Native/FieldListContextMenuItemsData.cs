namespace DevExpress.Xpf.Reports.UserDesigner.FieldList.Native {
	using DevExpress.Xpf.Reports.UserDesigner.Native;
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

	public class FieldListContextMenuItemsData : XRDiagramContextMenuItemsData {
		readonly FieldListNodeBase node;

		public FieldListContextMenuItemsData(XRDiagramControl diagram, FieldListNodeBase node)
			: base(diagram) {
			this.node = node;
		}
		public FieldListNodeBase Node { get { return node; } }
	}
}
