using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using DevExpress.Mvvm;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Reports.UserDesigner.Extensions;
using DevExpress.XtraReports.UI;
using Xunit;

namespace DevExpress.Xpf.Reports.UserDesigner.Tests.PageSetup {
    public class PageSetupTests {
        class RecordingWizard : IWizardService {
            public object Current { get; private set; }
            public void Navigate(object viewModel) { Current = viewModel; }
        }
        [Fact]
        public void PageSetupStartsWithPortraitA4InInchesAndScalesPreviews() {
            var setup = new PageSetupViewModel();
            Assert.Equal(PaperKind.A4, setup.SelectedPageFormat.Kind);
            Assert.Equal(ReportUnit.HundredthsOfAnInch, setup.SelectedUnit.Unit);
            Assert.False(setup.IsHorizontal);
            var letter = new PageFormat(11d / 8.5d, "Letter", PaperKind.Letter);
            Assert.Equal(300d, letter.Width);
            Assert.Equal(300d * 11d / 8.5d, letter.Height, 6);
        }
        [Fact]
        public void PageSetupMadeByTheThemesPageNotifiesEachChoice() {
            var themes = ViewModelSource.Create(() => new ThemesViewModel());
            PageSetupViewModel setup = themes.PageSetupViewModel;
            var changed = new List<string>();
            ((INotifyPropertyChanged)setup).PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            setup.IsHorizontal = true;
            setup.SelectedPageFormat = setup.PageFormats[1];
            setup.SelectedUnit = setup.SelectedUnit;
            Assert.Equal(new[] { "IsHorizontal", "SelectedPageFormat" }, changed);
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
