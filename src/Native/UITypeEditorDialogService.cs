/*
 * After a dialog window closes, clears the DataContext of the window and of its content view, and
 * empties the Content of a ContentPresenter view. The closed view then no longer refers to the
 * objects it was bound to.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	using System;
	using System.Windows;
	using System.Windows.Controls;
	using DevExpress.Mvvm.Native;
	using DevExpress.Xpf.Core;

	public class UITypeEditorDialogService : DialogService {
		protected override void OnDialogWindowClosed(object sender, EventArgs e) {
			base.OnDialogWindowClosed(sender, e);
			DXDialogWindow dxDialog = (DXDialogWindow)sender;
			((FrameworkElement)dxDialog).DataContext = null;
			ClearViewDataContext(((ContentControl)dxDialog).Content);
		}
		/// <summary>
		/// Each step acts only when the view is of that type; a view of none of these types is left
		/// unchanged.
		/// </summary>
		static void ClearViewDataContext(object view) {
			MayBe.Do<FrameworkElement>(view as FrameworkElement, x => {
				x.DataContext = null;
			});
			MayBe.Do<FrameworkContentElement>(view as FrameworkContentElement, x => {
				x.DataContext = null;
			});
			MayBe.Do<ContentPresenter>(view as ContentPresenter, x => {
				x.Content = null;
			});
		}
	}
}
