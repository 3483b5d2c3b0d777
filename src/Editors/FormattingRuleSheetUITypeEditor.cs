/*
 * Collection editor for a report's formatting rules. Besides adding items, it offers commands to
 * clone the selected rule, to clear every rule after a yes/no prompt, and to drop rules that the
 * report's control does not have attached. New and cloned rules are first wrapped into diagram
 * items through the report diagram's ItemFactory before they enter the collection. Prompts go
 * through a message box service built from MessageBoxServiceTemplate, which is registered in the
 * static constructor and reached through a static accessor delegate. Add and remove behaviour
 * comes from a FormattingRulesAddRemoveActions instance created per editor.
 */
using System;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.Localization;
using DevExpress.XtraReports.Native.Parameters;
using DevExpress.XtraReports.UI;
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	public class FormattingRuleSheetUITypeEditor : DiagramItemCollectionUITypeEditor<FormattingRuleDiagramItem> {
		/// <summary>
		/// Filled in by RegisterServiceTemplateProperty; given an editor and an action, it runs the
		/// action with the message box service resolved from that editor's template.
		/// </summary>
		private static readonly Action<FormattingRuleSheetUITypeEditor, Action<IMessageBoxService>> messageBoxServiceAccessor;
		public static readonly DependencyProperty MessageBoxServiceTemplateProperty;
		private readonly IAddRemoveActions addRemoveActions;
		private readonly ICommand cloneFormattingRuleCommand;
		private readonly ICommand clearAllFormattingRulesCommand;
		private readonly ICommand clearUnusedFormattingRulesCommand;
		static FormattingRuleSheetUITypeEditor() {
			DependencyPropertyRegistrator<FormattingRuleSheetUITypeEditor>.New()
				.RegisterServiceTemplateProperty(d => d.MessageBoxServiceTemplate, out MessageBoxServiceTemplateProperty, out messageBoxServiceAccessor)
				.OverrideDefaultStyleKey();
		}
		public override IAddRemoveActions AddRemoveActions {
			get { return addRemoveActions; }
		}
		public FormattingRuleSheetUITypeEditor() {
			cloneFormattingRuleCommand = DelegateCommandFactory.Create(CloneFormattingRule, CanCloneFormattingRule);
			// Clearing everything reuses the remove-item availability check, so it is offered only
			// when a single item could be removed.
			clearAllFormattingRulesCommand = DelegateCommandFactory.Create(this.DoRemoveAllItems, this.CanExecuteRemoveItemCommand, true);
			clearUnusedFormattingRulesCommand = DelegateCommandFactory.Create(ClearUnusedFormattingRules);
			addRemoveActions = new FormattingRulesAddRemoveActions();
		}
		public ICommand CloneFormattingRuleCommand {
			get { return cloneFormattingRuleCommand; }
		}
		public ICommand ClearAllFormattingRulesCommand {
			get { return clearAllFormattingRulesCommand; }
		}
		public ICommand ClearUnusedFormattingRulesCommand {
			get { return clearUnusedFormattingRulesCommand; }
		}
		protected void DoWithMessageBoxService(Action<IMessageBoxService> action) {
			messageBoxServiceAccessor(this, action);
		}
		public DataTemplate MessageBoxServiceTemplate {
			get { return (DataTemplate)GetValue(MessageBoxServiceTemplateProperty); }
			set { SetValue(MessageBoxServiceTemplateProperty, value); }
		}		
		public override object CreateItem() {
			return GetDiagramItem(new FormattingRule());
		}
		void CloneFormattingRule() {
			// The rule is copied through ICloneable rather than by building a new FormattingRule
			// field by field.
			var formattingRule = (ICloneable)SelectedItem.GetUnderlyingXRObject<FormattingRule>();
			var cloneFormattingRule = (FormattingRule)formattingRule.Clone();
			// Nulling the name keeps the copy from carrying the source rule's name.
			cloneFormattingRule.Name = null;
			AddItem(GetDiagramItem(cloneFormattingRule));
		}
		bool CanCloneFormattingRule() {
			return SelectedItem != null;
		}
		void DoRemoveAllItems() {
			// Starts at No, so nothing is removed unless the service actually runs the callback
			// and the user answers Yes.
			MessageResult result = MessageResult.No;
			DoWithMessageBoxService(dialog => result = dialog.ShowMessage(ReportLocalizer.GetString(ReportStringId.CollectionClearItemsMessage),
				ReportLocalizer.GetString(ReportStringId.QuestionCaption), DevExpress.Mvvm.MessageButton.YesNo, DevExpress.Mvvm.MessageIcon.Warning));
			if(result == DevExpress.Mvvm.MessageResult.Yes)
				this.RemoveAllItems();
		}
		void ClearUnusedFormattingRules() {
			// Removes every editor item whose underlying FormattingRule is not attached to the
			// report model's XRControl, according to IsAttachedRule.
			controller.DoWithEditorItems(x => controller.RemoveAt(x), item =>
				!((XRControl)ReportModel.XRObject).IsAttachedRule((FormattingRule)((SimpleXRComponentDiagramItem)SelectionModelHelper<DevExpress.Diagram.Core.IDiagramItem, DevExpress.Xpf.Diagram.DiagramItem>.GetUnderlyingItem(item)).XRObject), true, false);
		}
		FormattingRuleDiagramItem GetDiagramItem(FormattingRule formattingRule) {
			// The diagram's ItemFactory builds the wrapper item, and the cast expects a
			// FormattingRuleDiagramItem for a FormattingRule.
			return (FormattingRuleDiagramItem)ReportModel.Diagram.ItemFactory(formattingRule);
		}
	}
}
