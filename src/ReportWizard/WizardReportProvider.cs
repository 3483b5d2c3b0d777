/*
 * Chooses the report that the wizard works on, either an existing report or one created by the
 * storage, and keeps both sources for later use.
 */
using DevExpress.Data.Utils;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard {
    public class WizardReportProvider : IWizardReportProvider {
        public WizardReportProvider(XtraReport originalReport) : this(originalReport, null) { }
        public WizardReportProvider(XtraReport originalReport, IReportStorage reportStorage) {
            OriginalReport = originalReport;
            ReportStorage = reportStorage;
            // An opened report is replaced by its CloneForPreview copy; otherwise the original
            // instance itself becomes NewReport. With no report, the storage creates one, and With
            // yields null when reportStorage is null.
            NewReport = OriginalReport != null
                ? OriginalReport.IsOpenedReport() ? OriginalReport.CloneForPreview() : OriginalReport
                : reportStorage.With(x => x.CreateNew());
            // This covers a missing storage and a storage whose CreateNew returns null.
            if(NewReport == null) {
                NewReport = XtraReport.GetDefaultReport();
            }
        }

        public XtraReport NewReport { get; private set; }
        public IReportStorage ReportStorage { get; private set; }
        public XtraReport OriginalReport { get; private set; }
    }
}
