/*
 * Declares the contract for checking whether a stream and source string can be turned into an
 * XtraReport, and for loading one, plus a constant key string.
 */
using System.IO;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public interface IReportLoadingController {
        bool CanLoadReport(Stream stream, string reportSource);
        XtraReport LoadReport(Stream stream, string reportSource);
    }

    public static class ReportExtensionKeys {
        public const string WizardContextKey = "WizardContextKey";
    }
}
