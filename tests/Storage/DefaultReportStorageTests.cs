using System;
using System.IO;
using System.Linq;
using DevExpress.Mvvm;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraCharts;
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
            public XtraReport GetReport(string newReportTitle) { Report.DisplayName = newReportTitle; return Report; }
            public MessageResult Show(string text, string caption, MessageButton button, MessageIcon icon, MessageResult result) { return MessageResult.No; }
        }

        [Fact]
        public void NewSaveAndOpenGoThroughTheDesignersStorage() {
            var designer = new Designer();
            // A chart whose points were typed in the chart designer: numbers in one series, dates in another.
            var chart = new XRChart { Name = "chart1" };
            var numbers = new Series("Sales", ViewType.Bar);
            numbers.Points.Add(new SeriesPoint("A", 7.5));
            var dates = new Series("Due", ViewType.Bar) { ValueScaleType = ScaleType.DateTime };
            dates.Points.Add(new SeriesPoint { Argument = "B", DateTimeValues = new[] { new DateTime(2017, 5, 1) } });
            chart.Series.AddRange(new[] { numbers, dates });
            var detail = new DetailBand();
            detail.Controls.Add(chart);
            designer.Report.Bands.Add(detail);
            IReportStorage storage = new DefaultReportStorage(designer);
            Assert.True(storage.CanCreateNew());
            Assert.NotNull(storage.CreateNew().Bands.GetBandByType(typeof(DetailBand)));
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".repx");
            try {
                Assert.Equal(file, storage.Save(file, designer, false, "ignored", designer));
                Assert.Equal("Invoice report", designer.Report.DisplayName);
                XtraReport opened = storage.Load(file, designer.ReportSerializer);
                Assert.Equal("Invoice", opened.Name);
                SeriesCollection series = opened.Bands[BandKind.Detail].Controls.OfType<XRChart>().Single().Series;
                Assert.Equal(new[] { 7.5 }, series[0].Points[0].Values);
                Assert.Equal(new[] { new DateTime(2017, 5, 1) }, series[1].Points[0].DateTimeValues);
                Assert.Equal("B", series[1].Points[0].Argument);
            } finally {
                File.Delete(file);
            }
        }
    }
}
