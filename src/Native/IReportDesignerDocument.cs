/*
 * Declares the designer document hooks for closing, cancelable through CancelEventArgs, and for
 * setting a write-only Preview object.
 */
using System.ComponentModel;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public interface IReportDesignerDocument {
		void OnClosing(CancelEventArgs e);
		void OnClosed();
		object Preview { set; }
	}
}
