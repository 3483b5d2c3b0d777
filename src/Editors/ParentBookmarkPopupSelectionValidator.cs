/*
 * Lets the parent bookmark picker pick only report controls that have a bookmark of their own.
 */
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	public class ParentBookmarkPopupSelectionValidator : IPopupSelectionValidator {
		public bool CanSelectItem(object item) {
			var diagramItem = item as IXRDiagramItem;
			var control = diagramItem != null ? diagramItem.XRObject as XRControl : null;
			return control != null && !string.IsNullOrEmpty(control.Bookmark);
		}
	}
}
