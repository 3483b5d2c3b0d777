/*
 * The pieces of a designer window: its data context (the designer it shows), the view template
 * that presents that designer as the window's content, and the behaviors every designer window
 * gets: when the window closes, each open document closes first, asking to save its changes, and
 * a document that refuses keeps the window open.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using DevExpress.Mvvm.UI.Interactivity;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class ReportDesignerWindowDataContext {
		public ReportDesignerWindowDataContext(ReportDesigner designer) {
			DevExpress.Utils.Guard.ArgumentNotNull(designer, "designer");
			Designer = designer;
		}
		public ReportDesigner Designer { get; private set; }
	}
	public class ReportDesignerWindowViewTemplate : ContentControl {
		public ReportDesignerWindowViewTemplate() {
			SetBinding(ContentProperty, new Binding("Designer"));
		}
	}
	public class ReportDesignerWindowBehaviorsTemplate : System.Windows.Controls.Grid {
		public ReportDesignerWindowBehaviorsTemplate() {
			Interaction.GetBehaviors(this).Add(new ReportDesignerWindowClosingBehavior());
		}
	}
	public class ReportDesignerWindowClosingBehavior : Behavior<Window> {
		protected override void OnAttached() {
			base.OnAttached();
			AssociatedObject.Closing += OnClosing;
		}
		protected override void OnDetaching() {
			AssociatedObject.Closing -= OnClosing;
			base.OnDetaching();
		}
		void OnClosing(object sender, CancelEventArgs e) {
			var context = AssociatedObject.DataContext as ReportDesignerWindowDataContext;
			if(context != null && !e.Cancel && !context.Designer.CloseDocuments())
				e.Cancel = true;
		}
	}
}
