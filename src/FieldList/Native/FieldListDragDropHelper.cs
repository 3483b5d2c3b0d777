/*
 * Attaches the given continue-drag and feedback handlers, then runs a WPF drag;
 * DragDrop.DoDragDrop blocks until the drop ends.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.FieldList.Native {
	using System.Windows;

	public class FieldListDragDropHelper : IDragDropHelper {
		public void DoDragDrop(UIElement dragSource, object data, DragDropEffects allowedEffects, QueryContinueDragEventHandler queryContinueDragEventHandler, GiveFeedbackEventHandler giveFeedbackEventHandler) {
			dragSource.QueryContinueDrag += queryContinueDragEventHandler;
			dragSource.GiveFeedback += giveFeedbackEventHandler;
			DragDrop.DoDragDrop(dragSource, data, allowedEffects);
		}
	}
}
