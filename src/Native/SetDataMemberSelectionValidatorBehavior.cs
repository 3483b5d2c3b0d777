/*
 * Keeps a popup tree list's edit settings validating against the current selection. Each time
 * SelectedItem changes, a new data member validator is built from it and assigned to the settings.
 */
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Reports.UserDesigner.Editors;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Mvvm.UI.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class SetDataMemberSelectionValidatorBehavior : Behavior<PopupTreeListEditSettings> {
		public static readonly System.Windows.DependencyProperty SelectedItemProperty;
		static SetDataMemberSelectionValidatorBehavior() {
			DependencyPropertyRegistrator<SetDataMemberSelectionValidatorBehavior>.New().Register(d => d.SelectedItem, out SelectedItemProperty, null,
				z => z.OnSelectedItemChanged());
		}

		void OnSelectedItemChanged() {
			// A change that arrives before attaching is not applied, because OnAttached is not
			// overridden. The validator is set only on later changes.
			if (AssociatedObject != null)
				AssociatedObject.PopupSelectionValidator = new DataMemberPopupSelectionValidator(SelectedItem);
		}

		public IMultiModel SelectedItem {
			get { return (IMultiModel)GetValue(SelectedItemProperty); }
			set { SetValue(SelectedItemProperty, value); }
		}
	}
}
