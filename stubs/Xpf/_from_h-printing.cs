// Plain stand-in for the framework's data source wizard settings, written from the library's calls (added by h-printing; owner h-xpf may fold it in).
namespace DevExpress.Xpf.DataAccess.DataSourceWizard {
    public class DataSourceWizardSettings { public DevExpress.DataAccess.UI.Wizard.SqlWizardSettings SqlWizardSettings { get; } = new DevExpress.DataAccess.UI.Wizard.SqlWizardSettings(); }
}
