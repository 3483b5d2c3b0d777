/*
 * Acts as the first page of a report wizard: once its view loads, it navigates the wizard service
 * to itself. Going forward is always allowed, but the default step is cancelled so that the wizard
 * moves to the page-setup view model created in the constructor.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;

namespace DevExpress.Xpf.Reports.UserDesigner.Extensions {
    [POCOViewModel]
    public class ThemesViewModel : ViewModelBase, ISupportWizardNextCommand {
        public ThemesViewModel() {
            PageSetupViewModel = ViewModelSource.Create(() => new PageSetupViewModel());
        }
        public bool CanGoForward { get { return true; } }
        public PageSetupViewModel PageSetupViewModel { get; set; }
        public object Themes { get; set; }
        public void OnGoForward(System.ComponentModel.CancelEventArgs e) {
            // Cancelling stops the wizard's own forward step, so the explicit navigation below is
            // the only transition.
            e.Cancel = true;
            this.GetRequiredService<IWizardService>().Navigate(PageSetupViewModel);
        }
        public void ViewLoaded() {
            this.GetRequiredService<IWizardService>().Navigate(this);
        }
    }
}
