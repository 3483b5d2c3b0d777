/*
 * Shows a list of inplace editor descriptions grouped by category, and keeps the chosen editor
 * name in both the edit value and CurrentInplaceEditorName. SelectEditorCommand writes a name into
 * the edit value through the nested strategy. The strategy's EditValueChanged then resolves that
 * name against the list and stores it in CurrentInplaceEditorName. That property's change callback
 * syncs the value back and, once acceptClose is set by the command, closes the surrounding popup.
 * A companion converter turns edit value change event arguments into a name string.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	using System.ComponentModel;
	using Printing = DevExpress.Xpf.Printing;
	using System;
	using System.Linq;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Controls.Primitives;
	using System.Windows.Data;
	using System.Windows.Input;
	using System.Windows.Markup;
	using DevExpress.Mvvm;
	using DevExpress.Mvvm.Native;
	using DevExpress.Mvvm.UI;
	using DevExpress.Mvvm.UI.Native;
	using DevExpress.Xpf.Bars;
	using DevExpress.Xpf.Core.Native;
	using DevExpress.Xpf.Editors;
	using DevExpress.Xpf.Editors.Native;
	using DevExpress.Xpf.Editors.Services;
	using DevExpress.Xpf.Editors.Settings;
	using DevExpress.Xpf.Editors.Validation;
	using DevExpress.Xpf.Editors.Validation.Native;
	public class InplaceEditorPicker : BaseEdit {
		public static readonly DependencyProperty CurrentInplaceEditorNameProperty;
		public static readonly DependencyProperty EditorProperty;
		public static readonly DependencyPropertyKey EditorPropertyKey;
		public static readonly DependencyPropertyKey InplaceEditorItemsSourcePropertyKey;
		public static readonly DependencyProperty InplaceEditorItemsSourceProperty;
		public static InplaceEditorPicker GetEditor(DependencyObject d) {
			return (InplaceEditorPicker)d.GetValue(EditorProperty);
		}
		public static void SetEditor(DependencyObject d, InplaceEditorPicker value) {
			d.SetValue(EditorPropertyKey, value);
		}
		public ICollectionView InplaceEditorItemsSource {
			get { return (ICollectionView)GetValue(InplaceEditorItemsSourceProperty); }
			private set { SetValue(InplaceEditorItemsSourcePropertyKey, value); }
		}
		public string CurrentInplaceEditorName {
			get { return (string)GetValue(CurrentInplaceEditorNameProperty); }
			set { SetValue(CurrentInplaceEditorNameProperty, value); }
		}
		InplaceEditorPickerStrategy EditStrategy { get; set; }
		public ICommand SelectEditorCommand { get; private set; }
		protected PopupBaseEdit OwnerPopupEdit {
			get {
				// Walks layout or visual ancestors until one reports a PopupBaseEdit as its owner
				// edit, and returns null when none does.
				DependencyObject scope = LayoutHelper.FindLayoutOrVisualParentObject(this, (element) => BaseEdit.GetOwnerEdit(element) is PopupBaseEdit);
				if (scope == null)
					return null;
				return BaseEdit.GetOwnerEdit(scope) as PopupBaseEdit;
			}
		}
		static InplaceEditorPicker() {
			DependencyPropertyRegistrator<InplaceEditorPicker> registrator = DependencyPropertyRegistrator<InplaceEditorPicker>.New()
				.RegisterReadOnly(d => d.InplaceEditorItemsSource, out InplaceEditorItemsSourcePropertyKey, out InplaceEditorItemsSourceProperty)
				.Register(d => d.CurrentInplaceEditorName, out CurrentInplaceEditorNameProperty,
					(string)null,
					(d, o, n) => d.OnCurrentInplaceEditorNameChanged((string)o, (string)n));
			// The attached property inherits down the element tree, so descendants can read the
			// picker with GetEditor.
			registrator.RegisterAttached(d => GetEditor(d), out EditorProperty, null, FrameworkPropertyMetadataOptions.Inherits)
				.OverrideDefaultStyleKey();
		}
		public InplaceEditorPicker() {
			// Each picker gets its own view over the shared editor info collection, grouped by
			// each item's Category property.
			var source = new CollectionViewSource() { Source = Printing.EditingFieldExtensions.Instance.EditorInfoCollection };
			source.GroupDescriptions.Add(new PropertyGroupDescription("Category"));
			InplaceEditorItemsSource = source.View;
			SelectEditorCommand = DelegateCommandFactory.Create<string>(SelectInplaceEditor);
		}
		private void OnCurrentInplaceEditorNameChanged(string oldValue, string newValue) {
			EditStrategy.SyncValue(oldValue, newValue);
			// Closes only after a selection through SelectEditorCommand has set acceptClose, and
			// passes true so the popup is closed rather than cancelled.
			if (this.acceptClose) CloseOwnedPopup(true);
		}
		void SetCurrentInplaceEditorName(string newValue) {
			// SingleOrDefault throws if two entries share the name; an unknown name matches
			// nothing and clears the current name to null.
			var value = InplaceEditorItemsSource.Cast<DevExpress.Xpf.Printing.InplaceEditorInfo>().SingleOrDefault(x => x.EditorName == newValue);
			CurrentInplaceEditorName = value != null ? value.EditorName : null;
		}
		protected override EditStrategyBase CreateEditStrategy() {
			EditStrategy = new InplaceEditorPickerStrategy(this);
			return EditStrategy;
		}
		bool acceptClose;
		void SelectInplaceEditor(string editorName) { 
			this.acceptClose = true;
			EditStrategy.OnCurrentInplaceEditorNameChanged(editorName); 
		}
		/// <summary>
		/// Prefers an owning PopupBaseEdit, which it focuses before closing or cancelling its
		/// popup. Without one, an accepting call closes the nearest enclosing Popup and a cancel
		/// does nothing.
		/// </summary>
		protected internal void CloseOwnedPopup(bool accept) {
			if (OwnerPopupEdit != null) {
				OwnerPopupEdit.Focus();
				if (accept) {
					OwnerPopupEdit.ClosePopup();
				} else {
					OwnerPopupEdit.CancelPopup();
				}
				return;
			}
			if (accept)
				FindOwnedPopupAndClose();
		}
		void FindOwnedPopupAndClose() {
			DependencyObject parent = this;
			while (parent != null) {
				if (parent is Popup) {
					// Bar popups close through the menu manager, which closes the whole popup
					// branch.
					if(parent is BarPopupBase) {
						PopupMenuManager.ClosePopupBranch((BarPopupBase)parent);
					}
					else {
						((Popup)parent).IsOpen = false;
					}
					return;
				} else {
					parent = LayoutHelper.GetParent(parent, true);
				}
			}
		}
		public class InplaceEditorPickerStrategy : EditStrategyBase {
			public InplaceEditorPickerStrategy(InplaceEditorPicker editor) : base(editor) { }
			protected new InplaceEditorPicker Editor {
				get { return (InplaceEditorPicker)base.Editor; }
			}
			public void OnCurrentInplaceEditorNameChanged(string newValue) {
				// Passes the name in as text input, so the normal edit value pipeline runs and
				// ends in EditValueChanged below.
				base.ValueContainer.SetEditValue(newValue, UpdateEditorSource.TextInput);
			}
			public void SyncValue(string oldValue, string newValue) {
				if (ShouldLockUpdate)
					return;
				// Does nothing while the base strategy locks updates; otherwise the name is pushed
				// through the callbacks registered below.
				SyncWithValue(CurrentInplaceEditorNameProperty, oldValue, newValue);
			}
			protected override void RegisterUpdateCallbacks() {
				base.RegisterUpdateCallbacks();
				// One conversion passes the value through unchanged, and the other maps null or
				// empty strings to null, so an empty edit value clears the name.
				PropertyUpdater.Register(CurrentInplaceEditorNameProperty,
					baseValue => baseValue,
					baseValue => !string.IsNullOrEmpty((string)baseValue) ? (string)baseValue : null);
			}
			public override void RaiseValueChangedEvents(object oldValue, object newValue) {
				base.RaiseValueChangedEvents(oldValue, newValue);
				if (ShouldLockRaiseEvents)
					return;
			}
			public override void EditValueChanged(object oldValue, object newValue) {
				base.EditValueChanged(oldValue, newValue);
				// The cast needs a string or null edit value, and the name is checked against the
				// list before it is stored.
				Editor.SetCurrentInplaceEditorName((string)newValue);
			}
		}
	}
	/// <summary>
	/// Returns an empty string for arguments that are not EditValueChangedEventArgs or whose new
	/// value is null, and otherwise returns the new value cast to string. ProvideValue returns the
	/// instance itself, so it can be written inline as a XAML markup extension.
	/// </summary>
	public class SelectionEventArgsToEditorNameConverter : MarkupExtension, IEventArgsConverter {
		public object Convert(object sender, object args) {
			var eventArgs = args as EditValueChangedEventArgs;
			if (eventArgs == null) return string.Empty;
			if (eventArgs.NewValue == null) return string.Empty;
			return (string)eventArgs.NewValue;
		}
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return this;
		}
	}
}
