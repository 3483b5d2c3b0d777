using System;
using System.IO;
using DevExpress.Mvvm;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraReports.UI;
using Xunit;

namespace DevExpress.Xpf.Reports.UserDesigner.Tests.Storage {
    public class DefaultReportStorageTests {
        class Designer : IReportDesignerUI, IReportProvider, IMessageBoxService {
            public XtraReport Report = new XtraReport { Name = "Invoice", DisplayName = "Invoice report" };
            public void DoWithMessageBoxService(Action<IMessageBoxService> action) { action(this); }
            public void DoWithOpenFileDialogService(Action<IOpenFileDialogService> action) { throw new NotSupportedException(); }
            public void DoWithSaveFileDialogService(Action<ISaveFileDialogService> action) { throw new NotSupportedException(); }
            public IReportSerializer ReportSerializer { get; } = new DefaultReportSerializer();
            public XtraReport GetReport() { return Report; }
            /// <summary>
            /// Renaming through this overload changes the DisplayName of the same report instance.
            /// </summary>
            public XtraReport GetReport(string newReportTitle) { Report.DisplayName = newReportTitle; return Report; }
            public MessageResult Show(string text, string caption, MessageButton button, MessageIcon icon, MessageResult result) { return MessageResult.No; }
        }

        [Fact]
        public void NewSaveAndOpenGoThroughTheDesignersStorage() {
            var designer = new Designer();
            IReportStorage storage = new DefaultReportStorage(designer);
            Assert.NotNull(storage.CreateNew());
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".repx");
            try {
                // Without Save As the given path is returned unchanged and no dialog is shown.
                Assert.Equal(file, storage.Save(file, designer, false, "ignored", designer));
                // The title argument does not rename the report when Save As is off.
                Assert.Equal("Invoice report", designer.Report.DisplayName);
                XtraReport opened = storage.Load(file, designer.ReportSerializer);
                // Loading returns the report with the Name it was saved with.
                Assert.Equal("Invoice", opened.Name);
            } finally {
                File.Delete(file);
            }
        }
    }
}
