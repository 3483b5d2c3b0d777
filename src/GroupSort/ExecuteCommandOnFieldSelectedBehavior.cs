/*
 * Runs a command when the user picks a field in a popup field list, then clears the pick and
 * closes the popup. The SelectedItem change callback does all the work. It acts only on leaf
 * fields: it passes the node's BindingData to Command if CanExecute allows it, resets
 * SelectedItem, and closes the associated PopupControlContainer.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Reports.UserDesigner.FieldList;
using DevExpress.Mvvm.UI.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.GroupSort {
	public class ExecuteCommandOnFieldSelectedBehavior : Behavior<PopupControlContainer> {
		public static readonly DependencyProperty SelectedItemProperty;
		public static readonly DependencyProperty CommandProperty;
		static ExecuteCommandOnFieldSelectedBehavior() {
			var dependencyPropertyRegistrator = DependencyPropertyRegistrator<ExecuteCommandOnFieldSelectedBehavior>.New()
				.Register(d => d.SelectedItem, out SelectedItemProperty,
					default(FieldListNodeBase), d => d.OnSelectedItemChanged());
			dependencyPropertyRegistrator
				.Register(d => d.Command, out CommandProperty, default(ICommand));
		}
		void OnSelectedItemChanged() {
			if (SelectedItem == null) return;
			// Data source nodes and nodes with children are ignored, so picking them leaves the
			// popup open for further browsing.
			if(!(SelectedItem.IsDataSourceNode || SelectedItem.Children.Count() != 0)) {
				if(Command.CanExecute(SelectedItem.BindingData))
					Command.Execute(SelectedItem.BindingData);
				// Clearing the selection lets a later pick of the same node count as a change
				// again; BeginInvoke defers the reset until this change callback has returned.
				Dispatcher.BeginInvoke((Action)(() => SelectedItem = null));
				AssociatedObject.ClosePopup();
			}
		}
		public FieldListNodeBase SelectedItem {
			get { return (FieldListNodeBase)GetValue(SelectedItemProperty); }
			set { SetValue(SelectedItemProperty, value); }
		}
		public ICommand Command {
			get { return (ICommand)GetValue(CommandProperty); }
			set { SetValue(CommandProperty, value); }
		}
	}
}
