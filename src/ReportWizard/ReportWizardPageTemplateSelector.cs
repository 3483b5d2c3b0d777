using DevExpress.Xpf.DataAccess.DataSourceWizard;
namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard {
    public class ReportWizardPageTemplateSelector : DataSourceWizardPageTemplateSelector {
    }
}
