/*
 * Decides, item by item, whether a popup may let that item be selected.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	public interface IPopupSelectionValidator {
		bool CanSelectItem(object item);
	}
}
