/*
 * Shows the Windows Forms font picker for a property editor value, owned by the WPF window the
 * service is attached to. The picker starts from the value's original font and writes the chosen
 * font back only when the user confirms.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public sealed class FontDialogService : WindowAwareServiceBase, ICustomDialogService {
        protected override void OnActualWindowChanged(Window oldWindow) {
        }
        bool ICustomDialogService.ShowDialog(string title, object viewModel) {
            var dialogValue = (UITypeEditorValue)viewModel;
            using(var fontDialog = new FontDialog()) {
                fontDialog.Font = (System.Drawing.Font)dialogValue.OriginalValue;
                // The WPF window is wrapped so that Windows Forms can use its native handle as the
                // dialog owner. When there is no actual window, the wrapper is null.
                var result = fontDialog.ShowDialog(GetWin32Window(ActualWindow)) == DialogResult.OK;
                if(result)
                    dialogValue.Value = fontDialog.Font;
                return result;
            }
        }
        private IWin32Window GetWin32Window(Window window) {
            return window.With(x => new Win32Window(x));
        }
        private interface IWin32Window : System.Windows.Forms.IWin32Window, System.Windows.Interop.IWin32Window {
        }
        private sealed class Win32Window : IWin32Window {
            private readonly Window owner;

            public Win32Window(Window window) {
                owner = window;
            }
            /// <summary>
            /// Reads the handle on every access and returns IntPtr.Zero when there is no owner
            /// window.
            /// </summary>
            public IntPtr Handle {
                get { return owner.With(x => new System.Windows.Interop.WindowInteropHelper(x)).Return(x => x.Handle, () => IntPtr.Zero); }
            }
        }
    }
}
