/*
 * Wraps an exception for a routed event of the report designer's property grid, with settings a
 * handler can change: the message text, whether to show it, and whether to rethrow.
 */
using System;
using System.Windows;
using DevExpress.Xpf.Reports.UserDesigner.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.PropertyGrid {
    public class ReportDesignerPropertyGridErrorEventArgs : RoutedEventArgs {
        readonly Exception exception;

        /// <summary>
        /// Defaults are no rethrow and message shown; ErrorMessage starts as the text
        /// ExceptionHelper.GetInnerErrorMessage derives from the exception, and only Exception
        /// stays read-only afterwards.
        /// </summary>
        public ReportDesignerPropertyGridErrorEventArgs(Exception exception, RoutedEvent routedEvent, object source) : base(routedEvent, source) {
            this.exception = exception;
            this.ErrorMessage = ExceptionHelper.GetInnerErrorMessage(exception);
            this.Rethrow = false;
            this.ShowErrorMessage = true;
        }

        public Exception Exception {
            get { return exception; }
        }

        public string ErrorMessage { get; set; }

        public bool Rethrow { get; set; }

        public bool ShowErrorMessage { get; set; }
    }
}
