/*
 * Tests the wizard's themes page, which navigates to itself when loaded and hands over to its
 * page-setup page on going forward. It also checks that OfficeThemesConverter writes a theme's
 * colors and fonts into the report styles. A recording wizard service keeps the last view model it
 * was asked to navigate to.
 */
using System.ComponentModel;
using DevExpress.Mvvm;
using DevExpress.Xpf.Reports.UserDesigner.Extensions;
using DevExpress.XtraReports.UI;
using DevExpress.XtraRichEdit.Model;
using Xunit;

namespace DevExpress.Xpf.Reports.UserDesigner.Tests.PageSetup {
    public class PageSetupTests {
        class RecordingWizard : IWizardService {
            public object Current { get; private set; }
            public void Navigate(object viewModel) { Current = viewModel; }
        }
        [Fact]
        public void ThemesPageMovesOnToPageSetupAndTheChosenThemePaintsTheReportStyles() {
            var themes = new ThemesViewModel();
            var wizard = new RecordingWizard();
            ((ISupportServices)themes).ServiceContainer.RegisterService(wizard);
            // ViewLoaded reaches the wizard through the registered service and navigates to the
            // page itself.
            themes.ViewLoaded();
            Assert.Same(themes, wizard.Current);
            Assert.True(themes.CanGoForward);
            var args = new CancelEventArgs();
            // OnGoForward sets Cancel on the arguments and navigates to PageSetupViewModel itself.
            themes.OnGoForward(args);
            Assert.True(args.Cancel);
            Assert.Same(themes.PageSetupViewModel, wizard.Current);
            // The chosen theme paints the generated report's styles: bands in its accents and typefaces, odd rows set apart.
            var styles = new ReportStyles { Header = new XRControlStyle(), GroupHeader = new XRControlStyle(), Footer = new XRControlStyle(),
                GroupFooter = new XRControlStyle(), DetailEven = new XRControlStyle(), DetailOdd = new XRControlStyle() };
            OfficeTheme theme = OfficeTheme.Civic;
            // The first argument is null here; header backgrounds take Accent1, group footers
            // Accent2, even detail rows Light1, odd rows a different background with Dark1 text,
            // and the font comes from the theme, Georgia for Civic.
            OfficeThemesConverter.ConvertTheme(null, theme.Colors, theme.Fonts, styles);
            Assert.Equal(theme.Colors.Accent1, styles.Header.BackColor);
            Assert.Equal(theme.Colors.Accent2, styles.GroupFooter.BackColor);
            Assert.Equal(theme.Colors.Light1, styles.DetailEven.BackColor);
            Assert.NotEqual(styles.DetailEven.BackColor, styles.DetailOdd.BackColor);
            Assert.Equal(theme.Colors.Dark1, styles.DetailOdd.ForeColor);
            Assert.Equal("Georgia", styles.DetailOdd.Font.OriginalFontName);
        }
    }
}
