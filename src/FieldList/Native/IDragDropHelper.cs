/*
 * Starts a WPF drag-and-drop from a source element, passing the data, the allowed effects and both
 * callback handlers.
 */
using System.Windows;

namespace DevExpress.Xpf.Reports.UserDesigner.FieldList.Native {
	public interface IDragDropHelper {
		void DoDragDrop(UIElement dragSource, object data, DragDropEffects allowedEffects, QueryContinueDragEventHandler queryContinueDragEventHandler, GiveFeedbackEventHandler giveFeedbackEventHandler);
	}
}
