/*
 * Arguments for a subreport that storage failed to load; a handler may set MessageBoxService to a
 * callback that supplies the service used to show the error.
 */
using DevExpress.Xpf.Reports.UserDesigner;
using System;
using DevExpress.Mvvm;

namespace DevExpress.Xpf.Reports.UserDesigner {
    public class ReportStorageSubreportLoadFailedEventArgs : SubreportLoadFailedEventArgs {
        public ReportStorageSubreportLoadFailedEventArgs(Exception exception, string reportSourceUrl)
            : base(exception, reportSourceUrl) {
        }
        public Action<Action<IMessageBoxService>> MessageBoxService { get; set; }
    }
}
