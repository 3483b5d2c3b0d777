/*
 * Shows the Windows Forms colour picker for one colour of a palette in the palette editor (a
 * ColorViewModel), owned by the WPF window the service is attached to; the chosen colour is
 * written back only when the user confirms.
 */
using System.Windows;
using System.Windows.Forms;
using System.Windows.Interop;
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Reports.UserDesigner.Editors.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public sealed class ColorDialogService : WindowAwareServiceBase, ICustomDialogService {
        protected override void OnActualWindowChanged(Window oldWindow) {
        }
        bool ICustomDialogService.ShowDialog(string title, object viewModel) {
            var color = (ColorViewModel)viewModel;
            using(var colorDialog = new ColorDialog { Color = color.Color, FullOpen = true }) {
                var owner = ActualWindow == null ? null : new NativeWindow();
                if(owner != null) owner.AssignHandle(new WindowInteropHelper(ActualWindow).Handle);
                try {
                    if(colorDialog.ShowDialog(owner) != DialogResult.OK)
                        return false;
                } finally {
                    owner?.ReleaseHandle();
                }
                color.Color = colorDialog.Color;
                return true;
            }
        }
    }
}
