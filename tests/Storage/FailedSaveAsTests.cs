using System;
using System.ComponentModel;
using System.IO;
using DevExpress.Mvvm;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraReports.UI;
using Xunit;

namespace DevExpress.Xpf.Reports.UserDesigner.Tests.Storage {
    public class FailedSaveAsTests {
        /// <summary>
        /// The dialog's options are plain auto-properties with no effect. Opening streams on the
        /// file info throws, and Exists is false.
        /// </summary>
        class Designer : IReportDesignerUI, IReportProvider, ISaveFileDialogService, IFileInfo {
            public XtraReport Report = new XtraReport { DisplayName = "Invoice" };
            public string Folder;
            public void DoWithMessageBoxService(Action<IMessageBoxService> action) { throw new NotSupportedException(); }
            public void DoWithOpenFileDialogService(Action<IOpenFileDialogService> action) { throw new NotSupportedException(); }
            public void DoWithSaveFileDialogService(Action<ISaveFileDialogService> action) { action(this); }
            public IReportSerializer ReportSerializer { get; } = new DefaultReportSerializer();
            public XtraReport GetReport() { return Report; }
            public XtraReport GetReport(string newReportTitle) { Report.DisplayName = newReportTitle; return Report; }
            /// <summary>
            /// Always confirms, and the fileOK callback is never invoked.
            /// </summary>
            public bool ShowDialog(Action<CancelEventArgs> fileOK, string directoryName, string fileName) { return true; }
            public IFileInfo File { get { return this; } }
            public string Name { get { return "Renamed.repx"; } }
            public string DirectoryName { get { return Folder; } }
            public string DefaultExt { get; set; }
            public string DefaultFileName { get; set; }
            public string Filter { get; set; }
            public int FilterIndex { get; set; }
            public bool CheckFileExists { get; set; }
            public bool AddExtension { get; set; }
            public bool AutoUpgradeEnabled { get; set; }
            public bool CheckPathExists { get; set; }
            public bool DereferenceLinks { get; set; }
            public string InitialDirectory { get; set; }
            public bool RestoreDirectory { get; set; }
            public bool ShowHelp { get; set; }
            public bool SupportMultiDottedExtensions { get; set; }
            public string Title { get; set; }
            public bool ValidateNames { get; set; }
            public void Reset() { }
            public long Length { get { return 0; } }
            public bool Exists { get { return false; } }
            public Stream OpenRead() { throw new NotSupportedException(); }
            public Stream OpenWrite() { throw new NotSupportedException(); }
            public Stream Open(FileMode mode, FileAccess access) { throw new NotSupportedException(); }
        }

        [Fact]
        public void SaveAsRenamesOnlyWhenTheFileIsWritten() {
            // A unique path under the temp folder that is not created until the first save has
            // failed.
            var designer = new Designer { Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) };
            IReportStorage storage = new DefaultReportStorage(designer);
            // Writing into the missing folder raises an IOException.
            Assert.ThrowsAny<IOException>(() => storage.Save(null, designer, true, "Invoice", designer));
            // The failed save leaves DisplayName unchanged.
            Assert.Equal("Invoice", designer.Report.DisplayName);
            Directory.CreateDirectory(designer.Folder);
            try {
                // The returned path is the dialog's folder combined with the chosen file name.
                Assert.Equal(Path.Combine(designer.Folder, "Renamed.repx"), storage.Save(null, designer, true, "Invoice", designer));
                // The new DisplayName is the file name without its .repx extension.
                Assert.Equal("Renamed", designer.Report.DisplayName);
            } finally {
                Directory.Delete(designer.Folder, true);
            }
        }
    }
}
