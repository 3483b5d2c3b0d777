/*
 * These classes describe a failed load or save of a designer document. Each keeps the object
 * involved (the load source or the save storage) next to the document and exception held by the
 * shared base. Each also has a flag a handler can set to ask for a file dialog.
 */
using System;

namespace DevExpress.Xpf.Reports.UserDesigner {
    public class ReportDesignerDocumentLoadFailedEventArgs : ReportDesignerDocumentOperationFailedEventArgs {
        private readonly object source;

        public ReportDesignerDocumentLoadFailedEventArgs(ReportDesignerDocument document, Exception exception, object source)
            : base(document, exception) {
            this.source = source;
            // Defaults to false, so no open dialog is requested unless a handler sets the flag.
            ShowOpenFileDialogToSelectNewSource = false;
        }

        public object Source {
            get { return source; }
        }

        public bool ShowOpenFileDialogToSelectNewSource { get; set; }
    }

    public class ReportDesignerDocumentSaveFailedEventArgs : ReportDesignerDocumentOperationFailedEventArgs {
        private readonly object storage;

        public ReportDesignerDocumentSaveFailedEventArgs(ReportDesignerDocument document, Exception exception, object storage)
            : base(document, exception) {
            this.storage = storage;
            // Same default for saving: no save dialog unless a handler opts in.
            ShowSaveFileDialogToSelectNewStorage = false;
        }

        public object Storage {
            get { return storage; }
        }

        public bool ShowSaveFileDialogToSelectNewStorage { get; set; }
    }
}
