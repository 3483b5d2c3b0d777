/*
 * Gives a popup tree list edit a data member validator built from SelectedItem when the behavior
 * attaches. Later changes to SelectedItem do not replace the validator, because the property
 * registers no change callback.
 */
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Reports.UserDesigner.Editors;
using DevExpress.Mvvm.UI.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class SetDataMemberSelectionValidatorContextMenuBehavior : Behavior<PopupTreeListEdit> {
		public static readonly System.Windows.DependencyProperty SelectedItemProperty;
		static SetDataMemberSelectionValidatorContextMenuBehavior() {
			DependencyPropertyRegistrator<SetDataMemberSelectionValidatorContextMenuBehavior>.New()
				.Register(d => d.SelectedItem, out SelectedItemProperty, null);
		}
		protected override void OnAttached() {
			base.OnAttached();
			// SelectedItem is read at attach time, so it must be bound or set before then to reach
			// the validator.
			AssociatedObject.PopupSelectionValidator = new DataMemberPopupSelectionValidator(SelectedItem);
		}
		public IMultiModel SelectedItem {
			get { return (IMultiModel)GetValue(SelectedItemProperty); }
			set { SetValue(SelectedItemProperty, value); }
		}
	}
}
