/*
 * Base control for dialog editors in which the user picks one kind of chart element for an
 * annotation from a list. Setting Annotation makes the subclass build Items and choose
 * SelectedItem. SaveCommand clones the selected kind and lets the subclass approve it through
 * CanSaveResult. It then writes the clone to the two-way EditValue and sets the hosting window's
 * DialogResult. The control also hooks the window's Closing and Closed events once its template is
 * applied.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Input;
	using DevExpress.Mvvm;
	using DevExpress.Mvvm.Native;
	using DevExpress.Mvvm.UI;
	using DevExpress.Mvvm.UI.Interactivity;
	using DevExpress.Mvvm.UI.Native;
	using DevExpress.Xpf.Printing;
	using DevExpress.Xpf.Reports;
	using DevExpress.Xpf.Reports.UserDesigner.Editors.Native;
	using DevExpress.Xpf.Reports.UserDesigner.Localization;
	using DevExpress.XtraCharts;

	public abstract class AnnotationItemKindUITypeEditor : Control {
		public static readonly DependencyProperty AnnotationProperty;
		public static readonly DependencyProperty EditValueProperty;
		public static readonly DependencyProperty SelectedItemProperty;
		public static readonly DependencyProperty ItemTemplateProperty;
		public static readonly DependencyProperty ItemsProperty;
		static readonly DependencyPropertyKey ItemsPropertyKey;
		public static readonly DependencyProperty EditorProperty;
		static readonly DependencyPropertyKey EditorPropertyKey;
		private bool suppressClosing;
		private readonly CurrentWindowService currentWindowService;
		private readonly ICommand saveCommand;
		static AnnotationItemKindUITypeEditor() {
			DependencyPropertyRegistrator<AnnotationItemKindUITypeEditor>.New()
				.Register(d => d.Annotation, out AnnotationProperty, null, d => d.OnAnnotationChanged())
				.Register(d => d.EditValue, out EditValueProperty, null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
				.Register(d => d.SelectedItem, out SelectedItemProperty)
				.Register(d => d.ItemTemplate, out ItemTemplateProperty)
				.RegisterReadOnly(d => d.Items, out ItemsPropertyKey, out ItemsProperty)
				.RegisterAttachedReadOnly<DependencyObject, AnnotationItemKindUITypeEditor>(d => GetEditor(d), out EditorPropertyKey, out EditorProperty, FrameworkPropertyMetadataOptions.Inherits)
				.OverrideDefaultStyleKey();
		}
		protected AnnotationItemKindUITypeEditor() {
			// Storing itself in the inherited attached Editor property lets elements in its visual
			// subtree find this editor through GetEditor.
			SetEditor(this, this);
			// Save can run only while CanSave is true; by default that requires a selected item.
			saveCommand = DelegateCommandFactory.Create(Save, CanSave);
			currentWindowService = new CurrentWindowService();
		}
		public ICommand SaveCommand { get { return saveCommand; } }
		public Annotation Annotation { get { return (Annotation)GetValue(AnnotationProperty); } set { SetValue(AnnotationProperty, value); } }
		void OnAnnotationChanged() {
			// A cleared annotation leaves Items and SelectedItem as they were.
			if (Annotation == null) return;
			Items = CreateItems();
			ConfigureSelectedItem();
		}
		public object EditValue { get { return GetValue(EditValueProperty); } set { SetValue(EditValueProperty, value); } }
		public ChartElementItem SelectedItem { get { return (ChartElementItem)GetValue(SelectedItemProperty); } set { SetValue(SelectedItemProperty, value); } }
		public DataTemplate ItemTemplate { get { return (DataTemplate)GetValue(ItemTemplateProperty); } set { SetValue(ItemTemplateProperty, value); } }
		public IEnumerable<ChartElementItem> Items { get { return (IEnumerable<ChartElementItem>)GetValue(ItemsProperty); } private set { this.SetValue(ItemsPropertyKey, value); } }
		public static AnnotationItemKindUITypeEditor GetEditor(DependencyObject d) {
			return (AnnotationItemKindUITypeEditor)d.GetValue(EditorProperty);
		}
		static void SetEditor(DependencyObject d, AnnotationItemKindUITypeEditor v) {
			d.SetValue(EditorPropertyKey, v);
		}
		protected abstract IEnumerable<ChartElementItem> CreateItems();
		protected abstract void ConfigureSelectedItem();
		public override void OnApplyTemplate() {
			base.OnApplyTemplate();
			Interaction.GetBehaviors(this).Add(currentWindowService);
			// Removing before adding keeps a single subscription when the template is applied more
			// than once.
			currentWindowService.ActualWindow.Closing -= OnEditorWindowClosing;
			currentWindowService.ActualWindow.Closing += OnEditorWindowClosing;
			currentWindowService.ActualWindow.Closed -= OnEditorWindowClosed;
			currentWindowService.ActualWindow.Closed += OnEditorWindowClosed;
		}
		void Save() {
			ChartElement editValue = (ChartElement)EditValue;
			// Works on a clone so the listed item stays untouched; Assign receives the current
			// EditValue before the copy is stored.
			ChartElement selectedValue = (ChartElement)SelectedItem.Item.Clone();
			selectedValue.Assign(editValue);
			// A rejected result records suppressClosing and leaves EditValue and DialogResult
			// unchanged. An approved result stores the copy and sets DialogResult to true.
			suppressClosing = !CanSaveResult(selectedValue);
			if(!suppressClosing) {
				this.SetCurrentValue(EditValueProperty, selectedValue);
				currentWindowService.ActualWindow.DialogResult = true;
			}
		}
		internal virtual bool CanSave() {
			return SelectedItem != null;
		}
		internal virtual bool CanSaveResult(ChartElement newValue) {
			return true;
		}
		internal virtual void OnEditorWindowClosing(CancelEventArgs e) {
			// Cancels closing only when the last save attempt was rejected and DialogResult is
			// true; in any other case, such as a cancelled dialog, the window closes.
			e.Cancel = suppressClosing && currentWindowService.ActualWindow.DialogResult.GetValueOrDefault() && currentWindowService.ActualWindow.DialogResult.HasValue;
		}
		void OnEditorWindowClosing(object sender, System.ComponentModel.CancelEventArgs e) {
			OnEditorWindowClosing(e);
		}
		void OnEditorWindowClosed(object sender, EventArgs e) {
			Window window = (Window)sender;
			// Detaches both handlers from the closed window, so its events no longer hold this
			// editor.
			window.Closed -= OnEditorWindowClosed;
			window.Closing -= OnEditorWindowClosing;
		}
	}
}
