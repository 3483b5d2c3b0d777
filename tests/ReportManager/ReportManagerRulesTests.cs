using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Reports.UserDesigner.Extensions;
using DevExpress.Xpf.Reports.UserDesigner.Extensions.Native;
using DevExpress.XtraReports.UI;
using Xunit;

namespace DevExpress.Xpf.Reports.UserDesigner.Tests.ReportManager {
    public class ReportManagerRulesTests {
        class RecordingManager : IReportManagerService {
            public List<Tuple<XtraReport, ReportInfo, bool, bool, bool>> Shown = new List<Tuple<XtraReport, ReportInfo, bool, bool, bool>>();
            public List<Tuple<ReportInfo, XtraReport>> Updated = new List<Tuple<ReportInfo, XtraReport>>();
            public void ShowReport(XtraReport report, ReportInfo info, bool forcePreview, bool forceEdit, bool showWizard) { Shown.Add(Tuple.Create(report, info, forcePreview, forceEdit, showWizard)); }
            public void UpdateReport(ReportInfo info, XtraReport report = null) { Updated.Add(Tuple.Create(info, report)); }
            public XtraReport GenerateReport(XtraReport initialReport = null) { throw new NotSupportedException(); }
            public void AssignDataSource(XtraReport report) { }
            public ReportInfo SaveReport(XtraReport report) { throw new NotSupportedException(); }
            public void RemoveReport(ReportInfo info) { }
            public XtraReport GetReport(ReportInfo info) { throw new NotSupportedException(); }
            public IEnumerable<ReportInfo> GetReports() { yield break; }
            public bool HasPreview { get { return true; } }
            public event EventHandler ReportsChanged { add { } remove { } }
        }
        static ICommand Command(object viewModel, string name) { return (ICommand)viewModel.GetType().GetProperty(name).GetValue(viewModel); }
        [Fact]
        public void NameDialogEnablesOkForRealNamesAndRecordsTheChoice() {
            int closed = 0;
            Action close = () => closed++;
            var dialog = ViewModelSource.Create(() => new ReportNameDialogViewModel(close));
            var changed = new List<string>();
            ((INotifyPropertyChanged)dialog).PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            dialog.Name = "Invoice";
            Assert.True(dialog.IsOKEnabled);
            Assert.Equal(new[] { "Name", "AreYouSureMessage", "IsOKEnabled" }, changed);
            Assert.Contains("\"Invoice\"", dialog.AreYouSureMessage);
            dialog.Name = "  ";
            Assert.False(dialog.IsOKEnabled);
            Command(dialog, "OKCommand").Execute(null);
            Assert.True(dialog.IsOK);
            Command(dialog, "CancelCommand").Execute(null);
            Assert.False(dialog.IsOK);
            Assert.Equal(2, closed);
        }
        [Fact]
        public void ShortcutsReachTheServiceWithTheRightArguments() {
            var manager = new RecordingManager();
            var report = new XtraReport();
            var info = new ReportInfo("Invoice", false);
            manager.ShowReport(report, forceEdit: true);
            manager.ShowReport(info, forcePreview: true);
            manager.ShowReportWizard();
            Assert.Equal(Tuple.Create(report, (ReportInfo)null, false, true, false), manager.Shown[0]);
            Assert.Equal(Tuple.Create((XtraReport)null, info, true, false, false), manager.Shown[1]);
            Assert.Equal(Tuple.Create((XtraReport)null, (ReportInfo)null, false, false, true), manager.Shown[2]);
            manager.UpdateReport(info);
            manager.UpdateReport(report);
            Assert.Equal(Tuple.Create(info, (XtraReport)null), manager.Updated[0]);
            Assert.Equal(Tuple.Create((ReportInfo)null, report), manager.Updated[1]);
        }
    }
}
