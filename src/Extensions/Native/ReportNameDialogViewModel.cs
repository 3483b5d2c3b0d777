/*
 * Backs a dialog that asks for a report name or confirms deleting a report. Name drives both the
 * OK-enabled flag and the confirmation text. OK or Cancel record the choice in IsOK before
 * invoking the close callback supplied by the caller.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Printing;
using System;
using System.Text;

namespace DevExpress.Xpf.Reports.UserDesigner.Extensions.Native {
    [POCOViewModel]
    public class ReportNameDialogViewModel : BindableBase {
        /// <summary>
        /// Called by both OK and Cancel without a null check, so the caller must pass a non-null
        /// action.
        /// </summary>
        Action close;
        /// <summary>
        /// Stays false until OK runs, so the caller reads it after the dialog closes.
        /// </summary>
        public bool IsOK { get; private set; }
        public ReportNameDialogViewModel(Action close) {
            this.close = close;
        }
        public virtual string Name { get; set; }
        /// <summary>
        /// Runs through the POCO change-callback convention when Name changes. The localized
        /// confirmation format gets Name as its argument, and OK stays disabled for null, empty or
        /// whitespace-only names such as "  ".
        /// </summary>
        protected void OnNameChanged() {
            AreYouSureMessage = string.Format(PrintingLocalizer.GetString(PrintingStringId.ConfirmationDeleteReport), Name);
            IsOKEnabled = !string.IsNullOrWhiteSpace(Name);
        }
        public virtual bool IsOKEnabled { get; set; }
        public void OK() {
            IsOK = true;
            close();
        }
        public void Cancel() {
            IsOK = false;
            close.Invoke();
        }
        public string AreYouSureMessage {
            get { return GetProperty(() => AreYouSureMessage); }
            set { SetProperty(() => AreYouSureMessage, value); }
        }
    }
}
