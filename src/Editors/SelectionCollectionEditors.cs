/*
 * The two kinds of the designer's collection editors: one edits the selected item of the list,
 * the other lets several items be selected at once. Both take the list, the selection and the
 * add and remove commands from the diagram's collection editor.
 */
using DevExpress.Xpf.Diagram.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	public abstract class SingleSelectionCollectionEditor : CollectionEditorBase {
	}
	public abstract class ExtendedSelectionCollectionEditor : CollectionEditorBase {
	}
}
