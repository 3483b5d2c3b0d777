/*
 * Defines the event argument types the report designer raises around documents and failed
 * operations. Document arguments expose a fixed document through IReportDesignerDocumentEventArgs
 * and come in cancellable and plain variants. Closing arguments also carry a flag, on by default,
 * for confirming unsaved changes. Failure arguments capture an exception and derive an error
 * message from it; by default they rethrow without showing a message, and handlers may change all
 * three settings.
 */
using DevExpress.Xpf.Reports.UserDesigner.Native;
using System;
using System.ComponentModel;

namespace DevExpress.Xpf.Reports.UserDesigner {
    public class ReportDesignerDocumentCancelEventArgs : CancelEventArgs, IReportDesignerDocumentEventArgs {
        readonly ReportDesignerDocument document;

        /// <summary>
        /// cancel defaults to false, so the operation proceeds unless the caller or a handler sets
        /// Cancel.
        /// </summary>
        public ReportDesignerDocumentCancelEventArgs(ReportDesignerDocument document, bool cancel = false)
            : base(cancel) {
            this.document = document;
        }

        public ReportDesignerDocument Document {
            get { return document; }
        }
    }

    public class ReportDesignerDocumentClosingEventArgs : ReportDesignerDocumentCancelEventArgs {
        public ReportDesignerDocumentClosingEventArgs(ReportDesignerDocument document, bool cancel = false)
            : base(document, cancel) {
            // The confirmation flag starts true, so a handler must clear it explicitly to suppress
            // the unsaved-changes confirmation.
            ShowConfirmationMessageIfDocumentContainsUnsavedChanges = true;
        }

        public bool ShowConfirmationMessageIfDocumentContainsUnsavedChanges { get; set; }
    }

    public class ReportDesignerDocumentEventArgs : EventArgs, IReportDesignerDocumentEventArgs {
        readonly ReportDesignerDocument document;

        public ReportDesignerDocumentEventArgs(ReportDesignerDocument document) {
            this.document = document;
        }

        public ReportDesignerDocument Document {
            get { return document; }
        }
    }

    public abstract class OperationFailedEventArgs : EventArgs {
        readonly Exception exception;

        public OperationFailedEventArgs(Exception exception) {
            this.exception = exception;
            // The message is computed once here through ExceptionHelper.GetInnerErrorMessage. It
            // stays settable, so a handler can replace the text while Exception keeps the
            // original.
            this.ErrorMessage = ExceptionHelper.GetInnerErrorMessage(exception);
            // By default the failure is rethrown and no message is shown, and a handler can flip
            // either flag.
            Rethrow = true;
            ShowErrorMessage = false;
        }

        public Exception Exception {
            get { return exception; }
        }

        public string ErrorMessage { get; set; }
        public bool Rethrow { get; set; }
        public bool ShowErrorMessage { get; set; }
    }

    /// <summary>
    /// Abstract like its base, so each concrete failure type carries both the document and the
    /// exception.
    /// </summary>
    public abstract class ReportDesignerDocumentOperationFailedEventArgs : OperationFailedEventArgs, IReportDesignerDocumentEventArgs {
        readonly ReportDesignerDocument document;

        public ReportDesignerDocumentOperationFailedEventArgs(ReportDesignerDocument document, Exception exception)
            : base(exception) {
            this.document = document;
        }

        public ReportDesignerDocument Document {
            get { return document; }
        }
    }

    public abstract class SubreportLoadFailedEventArgs : OperationFailedEventArgs {
        readonly string reportSourceUrl;
        /// <summary>
        /// The URL records which report source was being loaded, alongside the exception that is
        /// passed to the base.
        /// </summary>
        public SubreportLoadFailedEventArgs(Exception exception, string reportSourceUrl) : base(exception) {
            this.reportSourceUrl = reportSourceUrl;
        }

        public string ReportSourceUrl { get { return reportSourceUrl; } }
    }
}
