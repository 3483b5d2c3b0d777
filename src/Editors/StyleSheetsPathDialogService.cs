/*
 * Shows an open-file dialog restricted to .repss style sheet files when a property editor asks for
 * a custom dialog. The chosen file's full path is written into the editor value, and a cancelled
 * dialog restores the value's original content.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    using System;
    using System.IO;

    using DevExpress.Mvvm;
    using DevExpress.Mvvm.UI;
    using DevExpress.Xpf.Core;

    public class StyleSheetsPathDialogService : WindowAwareServiceBase, ICustomDialogService {
        /// <summary>
        /// No per-window state is kept, so a window change needs no handling.
        /// </summary>
        protected override void OnActualWindowChanged(System.Windows.Window oldWindow) {}
        bool ICustomDialogService.ShowDialog(string title, object viewModel) {
            var editorValue = (Xpf.Editors.UITypeEditorValue)viewModel;
            var content = (IReportDesignerUI)editorValue.Content;
            var process = new Action<IOpenFileDialogService>(dialog => {
                dialog.Filter = "StyleSheet files (*.repss)|*.repss";
                editorValue.Value = dialog.ShowDialog() ? Path.Combine(dialog.File.DirectoryName, dialog.File.Name) : editorValue.OriginalValue;
            });
            content.DoWithOpenFileDialogService(process);
            // The method returns true whether or not a file was picked; a cancel shows up only as
            // the restored OriginalValue.
            return true;
        }
    }
}
