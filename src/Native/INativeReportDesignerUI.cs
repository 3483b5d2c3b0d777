/*
 * The designer's own services beyond IReportDesignerUI: the dialog service that shows the report
 * wizard.
 */
using System;
using DevExpress.Mvvm;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public interface INativeReportDesignerUI : IReportDesignerUI {
		void DoWithWizardDialogService(Action<IDialogService> action);
	}
}
