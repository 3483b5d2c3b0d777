/*
 * Runs the bound command when the attached element gets a left-button double click, passing null
 * as the parameter; nothing happens when no command is bound.
 */
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Mvvm.UI.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class DoubleClickCommandExecutor : Behavior<UIElement> {
		public static readonly DependencyProperty CommandProperty;
		static DoubleClickCommandExecutor() {
			var dPRegistrator = DependencyPropertyRegistrator<DoubleClickCommandExecutor>.New();
			dPRegistrator.Register(d => d.Command, out CommandProperty, null);
		}
		public ICommand Command {
			get { return (ICommand)GetValue(CommandProperty); }
			set { SetValue(CommandProperty, value); }
		}
		protected override void OnAttached() {
			base.OnAttached();
			AssociatedObject.MouseLeftButtonDown += OnMouseLeftButtonDown;
		}
		protected override void OnDetaching() {
			base.OnDetaching();
			AssociatedObject.MouseLeftButtonDown -= OnMouseLeftButtonDown;
		}
		void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
			// ClickCount is 2 only on the second press, so a third quick press gives 3 and does
			// not run the command again.
			if(e.ClickCount == 2) {
				Command.Do(x => x.Execute(null));
			}
		}
	}
}
