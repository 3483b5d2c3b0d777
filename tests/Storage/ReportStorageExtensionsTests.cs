/*
 * Covers the storage extension methods: LoadOrFail, GetErrorMessageOrDefault and
 * ResolveSubreports, which loads the source of each subreport from its URL. They are run against
 * the real default storage on temporary files and against a recording storage double whose load
 * result and error message each test sets. A failure callback can hide the error message, supply
 * the message box service or ask for a rethrow.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DevExpress.Mvvm;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraReports.UI;
using Xunit;

namespace DevExpress.Xpf.Reports.UserDesigner.Tests.Storage {
    public class ReportStorageExtensionsTests {
        /// <summary>
        /// Records each ID passed to Load and returns whatever Loader gives. By default that is
        /// null, which the extensions treat as a failed load. GetErrorMessage returns Message,
        /// which may be null.
        /// </summary>
        class Storage : IReportStorage {
            public Func<string, XtraReport> Loader = id => null;
            public string Message;
            public List<string> Loads = new List<string>();
            public bool CanCreateNew() { return true; }
            public XtraReport CreateNew() { return null; }
            public XtraReport CreateNewSubreport() { return null; }
            public bool CanOpen() { return false; }
            public string Open(IReportDesignerUI designer) { throw new NotSupportedException(); }
            public XtraReport Load(string reportID, IReportSerializer serializer) { Loads.Add(reportID); return Loader(reportID); }
            public string Save(string reportID, IReportProvider provider, bool saveAs, string title, IReportDesignerUI designer) { throw new NotSupportedException(); }
            public string GetErrorMessage(Exception exception) { return Message; }
        }
        /// <summary>
        /// Records the text of each message shown and returns the default result it was given.
        /// </summary>
        class MessageBox : IMessageBoxService {
            public List<string> Shown = new List<string>();
            public MessageResult Show(string text, string caption, MessageButton button, MessageIcon icon, MessageResult result) { Shown.Add(text); return result; }
        }
        /// <summary>
        /// Builds a report with one detail band that holds one subreport per URL, in the given
        /// order. A null URL leaves that subreport without a URL.
        /// </summary>
        static XtraReport ReportWith(params string[] urls) {
            var detail = new DetailBand();
            foreach(string url in urls)
                detail.Controls.Add(new XRSubreport { ReportSourceUrl = url });
            var report = new XtraReport();
            report.Bands.Add(detail);
            return report;
        }
        /// <summary>
        /// Gathers the subreports of every band, in band and control order.
        /// </summary>
        static XRSubreport[] Subreports(XtraReport report) {
            return report.Bands.Cast<Band>().SelectMany(b => b.Controls.Cast<XRControl>()).OfType<XRSubreport>().ToArray();
        }

        [Fact]
        public void DefaultStorageResolvesSubreportFilesAndFallsBackToAnEmptyReportOnce() {
            IReportStorage storage = new DefaultReportStorage();
            var serializer = new DefaultReportSerializer();
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try {
                string file = Path.Combine(dir, "Orders.repx"), missing = Path.Combine(dir, "Missing.repx");
                using(var stream = File.Create(file))
                    serializer.Save(stream, new XtraReport { Name = "Orders" });
                XtraReport report = ReportWith(file, missing, null);
                var failures = new List<ReportStorageSubreportLoadFailedEventArgs>();
                // The callback records each failure and turns off the error message, so no message
                // box is needed.
                storage.ResolveSubreports(report, serializer, e => { failures.Add(e); e.ShowErrorMessage = false; });

                XRSubreport[] subreports = Subreports(report);
                Assert.Equal("Orders", subreports[0].ReportSource.Name);
                Assert.Equal(file, subreports[0].ReportSource.SourceUrl);
                // A missing file still gets a fallback report, whose SourceUrl is the missing
                // path.
                Assert.Equal(missing, subreports[1].ReportSource.SourceUrl);
                // A subreport with no URL is skipped and keeps a null source.
                Assert.Null(subreports[2].ReportSource);
                var failure = failures.Single();
                Assert.Equal(missing, failure.ReportSourceUrl);
                // Failures are not rethrown unless the callback asks for it.
                Assert.False(failure.Rethrow);
                Assert.IsType<FileNotFoundException>(failure.Exception);
                // With the default storage, the error message is the exception's own message.
                Assert.Equal(failure.Exception.Message, failure.ErrorMessage);

                File.Delete(file);
                // The test expects subreports whose source already carries their URL not to be
                // loaded again. So even with the file gone, this second pass adds no failure.
                storage.ResolveSubreports(report, serializer, e => failures.Add(e));
                Assert.Single(failures);
            } finally {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void FailedLoadsGoThroughTheCallbackMessageAndRethrowRules() {
            var storage = new Storage { Message = "storage says" };
            // The loader returns null, and LoadOrFail turns that into an
            // InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => storage.LoadOrFail("x", null));
            var inner = new Exception("outer", new Exception("root cause"));
            // The storage's own message takes precedence over the exception's message.
            Assert.Equal("storage says", storage.GetErrorMessageOrDefault(inner));
            storage.Message = null;
            // When the storage has no message, the innermost exception's message is used ("root
            // cause", not "outer").
            Assert.Equal("root cause", storage.GetErrorMessageOrDefault(inner));

            XtraReport report = ReportWith("a");
            // A source whose SourceUrl is "A" does not count as a match for the URL "a", so this
            // subreport is loaded again.
            Subreports(report)[0].ReportSource = new XtraReport { SourceUrl = "A" };
            var box = new MessageBox();
            storage.Message = "storage says";
            storage.ResolveSubreports(report, null, e => {
                // The message is shown by default. Here it goes through the supplied message box,
                // which records "storage says".
                Assert.True(e.ShowErrorMessage);
                e.MessageBoxService = show => show(box);
            });
            // "x" comes from the LoadOrFail call above. The subreport load adds "a".
            Assert.Equal(new[] { "x", "a" }, storage.Loads);
            Assert.Equal(new[] { "storage says" }, box.Shown);
            // The null load leaves a fallback source carrying the subreport's URL.
            Assert.Equal("a", Subreports(report)[0].ReportSource.SourceUrl);

            storage.Loader = id => { throw inner; };
            XtraReport other = ReportWith("b");
            Exception thrown = Assert.Throws<Exception>(() => storage.ResolveSubreports(other, null, e => e.Rethrow = true));
            // A rethrow passes on the very exception instance the loader threw, and the
            // subreport's source stays null.
            Assert.Same(inner, thrown);
            Assert.Null(Subreports(other)[0].ReportSource);

            // A ReportLoadingException with ShowError turned off shows nothing, even when a
            // message box is supplied.
            storage.Loader = id => { throw new ReportLoadingException("refused", id) { ShowError = false }; };
            storage.ResolveSubreports(ReportWith("c"), null, e => e.MessageBoxService = show => show(box));
            Assert.Single(box.Shown);
        }
    }
}
