/*
 * Extension methods that wrap IReportStorage calls with fallbacks: a blank XtraReport when
 * creation returns null, a default message when the storage supplies none, and an exception when a
 * load returns null. ResolveSubreports walks every XRSubreport in a report and attaches the report
 * loaded from storage for its ReportSourceUrl. A failed load is handed to an optional callback,
 * which can rethrow it or hide the message, and the subreport then gets an empty report.
 */
using DevExpress.Xpf.Reports.UserDesigner;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.XtraReports.UI;
using DevExpress.Utils;
using System;
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;

namespace DevExpress.Xpf.Reports.UserDesigner {
    public static class ReportStorageExtensions {
        public static XtraReport CreateNewOrDefault(this IReportStorage storage) {
            Guard.ArgumentNotNull(storage, "storage");
            return storage.CreateNew() ?? new XtraReport();
        }
        public static XtraReport CreateNewSubreportOrDefault(this IReportStorage storage) {
            Guard.ArgumentNotNull(storage, "storage");
            return storage.CreateNewSubreport() ?? new XtraReport();
        }
        public static string GetErrorMessageOrDefault(this IReportStorage storage, Exception exception) {
            Guard.ArgumentNotNull(storage, "storage");
            return storage.GetErrorMessage(exception) ?? ExceptionHelper.GetInnerErrorMessage(exception);
        }
        public static XtraReport LoadOrFail(this IReportStorage storage, string reportID, IReportSerializer designerReportSerializer) {
            Guard.ArgumentNotNull(storage, "storage");
            XtraReport report = storage.Load(reportID, designerReportSerializer);
            if(report == null) {
                // Turns a null load result into an exception, so ResolveSubreports handles it like
                // any other storage error.
                throw new InvalidOperationException();
            }
            return report;
        }
        public static void ResolveSubreports(this IReportStorage storage, XtraReport report, IReportSerializer designerReportSerializer, Action<ReportStorageSubreportLoadFailedEventArgs> onLoadError = null) {
            Guard.ArgumentNotNull(storage, "storage");
            foreach (XRSubreport subreport in report.AllControls<XRSubreport>()) {
                if (string.IsNullOrEmpty(subreport.ReportSourceUrl)) {
                    continue;
                }
                XtraReport subreportSource = subreport.ReportSource;
                // Skips subreports whose attached report already came from this exact URL
                // (ordinal, case-sensitive), so repeated calls do not reload them; URL "a" with
                // source "A" is loaded again.
                if (subreportSource != null && string.Equals(subreport.ReportSourceUrl, subreportSource.SourceUrl, StringComparison.Ordinal)) {
                    continue;
                }
                XtraReport loadedReport;
                try {
                    loadedReport = storage.LoadOrFail(subreport.ReportSourceUrl, designerReportSerializer);
                } catch (Exception ex) {
                    // Defaults are no rethrow and a shown message (none for a report the user refused to
                    // load), with text from the storage or else the exception's inner message; the
                    // callback may change any of these.
                    ReportStorageSubreportLoadFailedEventArgs args = new ReportStorageSubreportLoadFailedEventArgs(ex, subreport.ReportSourceUrl) {
                        Rethrow = false,
                        ShowErrorMessage = !(ex is ReportLoadingException) || ((ReportLoadingException)ex).ShowError,
                        ErrorMessage = storage.GetErrorMessageOrDefault(ex)
                    };
                    if (onLoadError != null) {
                        onLoadError(args);
                    }
                    if (args.Rethrow) {
                        // A bare throw keeps the original stack trace for the caller.
                        throw;
                    }
                    // Shows an OK error box through the handler's service callback if one was set,
                    // otherwise through a new DXMessageBoxService.
                    if (args.ShowErrorMessage) {
                        (args.MessageBoxService ?? (x => x(new DXMessageBoxService())))(x => x.ShowMessage(args.ErrorMessage, ReportDesignerStringId.Error.GetString(), MessageButton.OK, MessageIcon.Error));
                    }
                    loadedReport = new XtraReport();
                }
                // The empty fallback report gets the URL too, so the check above skips this
                // subreport on later passes instead of retrying the failed load.
                loadedReport.SourceUrl = subreport.ReportSourceUrl;
                subreport.ReportSource = loadedReport;
            }
        }
    }
}
