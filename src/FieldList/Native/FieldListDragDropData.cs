/*
 * Immutable pair carried by a field-list drag: the new diagram item to insert and the tool that
 * made it.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.FieldList.Native {
	using DevExpress.Diagram.Core;

	public sealed class FieldListDragDropData {
		public readonly FieldListNodeXRTool FieldListTool;
		public readonly IDiagramItem Item;

		public FieldListDragDropData(IDiagramItem item, FieldListNodeXRTool fieldListTool) {
			FieldListTool = fieldListTool;
			Item = item;
		}
	}
}
