/*
 * Carries a failed subreport load, with the exception and source URL kept by the base arguments,
 * together with the designer document where the failure happened.
 */
using DevExpress.Xpf.Reports.UserDesigner;
using System;
using DevExpress.XtraReports.Security;

namespace DevExpress.Xpf.Reports.UserDesigner {
    public class ReportDesignerDocumentSubreportLoadFailedEventArgs : SubreportLoadFailedEventArgs, IReportDesignerDocumentEventArgs {
        /// <summary>
        /// Set once by the constructor and exposed read-only through Document.
        /// </summary>
        private readonly ReportDesignerDocument document;
        public ReportDesignerDocumentSubreportLoadFailedEventArgs(ReportDesignerDocument document, Exception exception, string reportSourceUrl)
            : base(exception, reportSourceUrl) {
            this.document = document;
        }
        public ReportDesignerDocument Document {
            get { return document; }
        }
    }
}
