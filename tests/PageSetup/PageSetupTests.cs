using System.ComponentModel;
using DevExpress.Mvvm;
using DevExpress.Xpf.Reports.UserDesigner.Extensions;
using Xunit;

namespace DevExpress.Xpf.Reports.UserDesigner.Tests.PageSetup {
    public class PageSetupTests {
        class RecordingWizard : IWizardService {
            public object Current { get; private set; }
            public void Navigate(object viewModel) { Current = viewModel; }
        }
        [Fact]
        public void ThemesPageShowsItselfAndMovesOnToPageSetup() {
            var themes = new ThemesViewModel();
            var wizard = new RecordingWizard();
            ((ISupportServices)themes).ServiceContainer.RegisterService(wizard);
            themes.ViewLoaded();
            Assert.Same(themes, wizard.Current);
            Assert.True(themes.CanGoForward);
            var args = new CancelEventArgs();
            themes.OnGoForward(args);
            Assert.True(args.Cancel);
            Assert.Same(themes.PageSetupViewModel, wizard.Current);
        }
    }
}
