/*
 * Runs a command when the attached element gets a left mouse-button press, based on its click
 * count: a single click passes the bound node to SingleClickCommand and a double click passes the
 * node's DataMember to DoubleClickCommand. The handler is subscribed in OnAttached and removed in
 * OnDetaching, so it works only while the behavior is attached.
 */
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Mvvm.UI.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.FieldList.Native {
	public class ExecuteCommandOnNodeClickBehavior : Behavior<FrameworkElement> {
		public static readonly DependencyProperty FieldListNodeProperty;
		public static readonly DependencyProperty DoubleClickCommandProperty;
		public static readonly DependencyProperty SingleClickCommandProperty;
		static ExecuteCommandOnNodeClickBehavior() {
			DependencyPropertyRegistrator<ExecuteCommandOnNodeClickBehavior>.New()
				.Register(x => x.FieldListNode, out FieldListNodeProperty, (FieldListNodeBase)null)
				.Register(x => x.DoubleClickCommand, out DoubleClickCommandProperty, (ICommand<string>)null)
				.Register(x => x.SingleClickCommand, out SingleClickCommandProperty, (ICommand<FieldListNodeBase>)null);
		}
		public ICommand<string> DoubleClickCommand {
			get { return (ICommand<string>)GetValue(DoubleClickCommandProperty); }
			set { SetValue(DoubleClickCommandProperty, value); }
		}
		public ICommand<FieldListNodeBase> SingleClickCommand {
			get { return (ICommand<FieldListNodeBase>)GetValue(SingleClickCommandProperty); }
			set { SetValue(SingleClickCommandProperty, value); }
		}
		public FieldListNodeBase FieldListNode {
			get { return (FieldListNodeBase)GetValue(FieldListNodeProperty); }
			set { SetValue(FieldListNodeProperty, value); }
		}
		protected override void OnAttached() {
			base.OnAttached();
			AssociatedObject.MouseLeftButtonDown += NodeLeftButtonDown;
		}
		protected override void OnDetaching() {
			base.OnDetaching();
			AssociatedObject.MouseLeftButtonDown -= NodeLeftButtonDown;
		}
		// The node is bound from a row template's DataContext, which the row gets after its behaviors attach: it is read here.
		void NodeLeftButtonDown(object sender, MouseButtonEventArgs e) {
			// Clicks before a node is bound are ignored.
			if(FieldListNode == null) {
				return;
			}
			// WPF raises the event once with ClickCount 1 and again with 2 on a double click, so
			// the single-click command also runs first; higher counts run nothing.
			if(e.ClickCount == 1) {
				// A null command is skipped, so either command can be left unset.
				SingleClickCommand.With(x => x).Do(x => x.Execute(FieldListNode));
				return;
			}
			if(e.ClickCount == 2) {
				DoubleClickCommand.With(x => x).Do(x => x.Execute(FieldListNode.DataMember));
			}
		}
	}
}
