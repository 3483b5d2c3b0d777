/*
 * Moves the caret of a code view when the bound scripting model raises ChangeCursorPosition, by
 * writing the position into the selection model of each EditingBehavior attached to the same view
 * and then focusing the view. Changing ScriptingModel unhooks the handler from the old model and
 * hooks it to the new one.
 */
using System.Collections.Generic;
using System.Linq;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Interactivity;
using System.Windows;
using DevExpress.Xpf.CodeView;
using DevExpress.Xpf.CodeView.Editing;
using DevExpress.Xpf.CodeView.Selection;
using DevExpress.Xpf.CodeView.View;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Mvvm.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class CursorNavigationBehavior : Behavior<ScrollableView> {
		public static readonly DependencyProperty ScriptingModelProperty;
		static CursorNavigationBehavior() {
			var dPRegistrator = DependencyPropertyRegistrator<CursorNavigationBehavior>.New();
			dPRegistrator.Register(x => x.ScriptingModel, out ScriptingModelProperty, null, (x, e) => x.ScriptingModelChanged(e));
		}
		IEnumerable<ISelectionViewModel> selectionModels = EmptyArray<ISelectionViewModel>.Instance;		
		protected override void OnAttached() {
			base.OnAttached();
			// The query is lazy, so the editing behaviors are looked up again on every cursor
			// event, not once at attach time.
			selectionModels = Interaction.GetBehaviors(AssociatedObject)
				.OfType<EditingBehavior>()
				.Select(x => x.SelectionModel)
				;
		}
		protected override void OnDetaching() {
			base.OnDetaching();
			// Reset on detach so no selection model of the old view is updated.
			selectionModels = EmptyArray<ISelectionViewModel>.Instance;
		}
		public ScriptingModel ScriptingModel {
			get { return (ScriptingModel)GetValue(ScriptingModelProperty); }
			set { SetValue(ScriptingModelProperty, value); }
		}
		void ScriptingModelChanged(DependencyPropertyChangedEventArgs e) {
			(e.OldValue as ScriptingModel)
				.Do(x => x.ChangeCursorPosition -= ScriptingModel_ChangeCursorPosition);
			(e.NewValue as ScriptingModel)
				.Do(x => x.ChangeCursorPosition += ScriptingModel_ChangeCursorPosition);
		}
		/// <summary>
		/// The position is passed unchanged to every selection model, then the view takes keyboard
		/// focus.
		/// </summary>
		void ScriptingModel_ChangeCursorPosition(int position) {
			foreach(ISelectionViewModel model in selectionModels)
				model.CursorPosition = position;
			AssociatedObject.Focus();
		}
	}
}
