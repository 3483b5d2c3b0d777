/*
 * Tests how ReportLoadingController handles layouts that set ScriptsSource under each
 * ReportLoadingRestrictionLevel. A single stub stands in for the designer UI, the serializer and
 * the message box, counting the questions it is asked and the loads it performs and answering
 * every question with Reply. The test changes a global setting, so it restores the old level in
 * finally.
 */
using System;
using System.IO;
using System.Text;
using DevExpress.Mvvm;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraReports.Configuration;
using DevExpress.XtraReports.UI;
using Xunit;

namespace DevExpress.Xpf.Reports.UserDesigner.Tests.Design {
    public class ReportLoadingTests {
        class Designer : IReportDesignerUI, IReportSerializer, IMessageBoxService {
            /// <summary>
            /// Asked counts Show calls and Loaded counts Load calls; Reply is the answer to every
            /// question and starts as No.
            /// </summary>
            public int Asked, Loaded;
            public MessageResult Reply = MessageResult.No;
            public void DoWithMessageBoxService(Action<IMessageBoxService> action) { action(this); }
            public void DoWithOpenFileDialogService(Action<IOpenFileDialogService> action) { }
            public void DoWithSaveFileDialogService(Action<ISaveFileDialogService> action) { }
            public IReportSerializer ReportSerializer { get { return this; } }
            public void Save(Stream stream, XtraReport report) { }
            public XtraReport Load(Stream stream) { Loaded++; return new XtraReport(); }
            public MessageResult Show(string text, string caption, MessageButton button, MessageIcon icon, MessageResult defaultResult) { Asked++; return Reply; }
        }
        /// <summary>
        /// Wraps the layout text in a UTF-8 stream for LoadReport and CanLoadReport.
        /// </summary>
        static Stream Layout(string text) { return new MemoryStream(Encoding.UTF8.GetBytes(text)); }
        [Fact]
        public void ReportsWithScriptsOpenOnlyAsTheRestrictionLevelAllows() {
            var options = Settings.Default.UserDesignerOptions;
            var old = options.ReportLoadingRestrictionLevel;
            try {
                var designer = new Designer();
                var loading = new ReportLoadingController(designer);
                options.ReportLoadingRestrictionLevel = RestrictionLevel.WarnAboutRestriction;
                // A layout without ScriptsSource loads without any question.
                Assert.NotNull(loading.LoadReport(Layout("<Report/>"), "plain.repx"));
                Assert.Equal(0, designer.Asked);
                // Under WarnAboutRestriction a scripted layout asks the user; answering No throws
                // ReportLoadingException with ShowError false.
                var declined = Assert.Throws<ReportLoadingException>(() => loading.LoadReport(Layout("<Report ScriptsSource='x'/>"), "scripted.repx"));
                Assert.False(declined.ShowError);
                Assert.False(loading.CanLoadReport(Layout("<Report ScriptsSource='x'/>"), "scripted.repx"));
                designer.Reply = MessageResult.Yes;
                // With Reply set to Yes, both calls ask and accept, so the four questions so far
                // come from the two refusals and these two calls.
                Assert.True(loading.CanLoadReport(Layout("<Report ScriptsSource='x'/>"), "scripted.repx"));
                Assert.NotNull(loading.LoadReport(Layout("<Report ScriptsSource='x'/>"), "scripted.repx"));
                Assert.Equal(4, designer.Asked);

                options.ReportLoadingRestrictionLevel = RestrictionLevel.AlwaysRestricted;
                // AlwaysRestricted throws with ShowError set and CanLoadReport answers false;
                // together with the unrestricted load below, these three calls add one question in
                // all.
                Assert.True(Assert.Throws<ReportLoadingException>(() => loading.LoadReport(Layout("<Report ScriptsSource='x'/>"), "scripted.repx")).ShowError);
                Assert.False(loading.CanLoadReport(Layout("<Report ScriptsSource='x'/>"), "scripted.repx"));
                options.ReportLoadingRestrictionLevel = RestrictionLevel.Unrestricted;
                Assert.NotNull(loading.LoadReport(Layout("<Report ScriptsSource='x'/>"), "scripted.repx"));
                Assert.Equal(5, designer.Asked);
                // Three loads reached the serializer: the plain layout and the two accepted
                // scripted ones, while refused layouts never reached Load.
                Assert.Equal(3, designer.Loaded);
            } finally {
                options.ReportLoadingRestrictionLevel = old;
            }
        }
    }
}
