/*
 * Passes message box and file dialog services to caller-supplied actions instead of returning
 * them, and exposes the designer's report serializer.
 */
namespace DevExpress.Xpf.Reports.UserDesigner
{
    using System;
    using DevExpress.Mvvm;

    public interface IReportDesignerUI
    {
        void DoWithMessageBoxService(Action<IMessageBoxService> action);
        void DoWithOpenFileDialogService(Action<IOpenFileDialogService> action);
        void DoWithSaveFileDialogService(Action<ISaveFileDialogService> action);
        IReportSerializer ReportSerializer { get; }
    }
}
