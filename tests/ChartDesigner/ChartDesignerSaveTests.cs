// Tests of the chart designer's jobs that run without WPF: the copy of the edited chart that Save puts into
// the report, and the drag cursor of the Data tab found among the library's resources.
using System.IO;
using System.Linq;
using DevExpress.Utils;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraCharts;
using DevExpress.XtraReports.UI;
using Xunit;

namespace DevExpress.Xpf.Reports.UserDesigner.Tests.ChartDesigner {
    public class ChartDesignerSaveTests {
        [Fact]
        public void SaveCopiesTheEditedSeriesAndAnnotationsIntoANewChart() {
            var chart = new XRChart { Name = "chart1" };
            chart.Series.Add(new Series("Sales", ViewType.Bar));
            chart.Series.Add(new Series("Costs", ViewType.Line));
            chart.Annotations.Add(new TextAnnotation { Name = "Note" });

            XRChart saved = XRChartElementHelper.CloneXRChart(chart);

            Assert.NotSame(chart, saved);
            Assert.Null(saved.Parent);
            Assert.Equal(new[] { "Sales", "Costs" }, saved.Series.Cast<Series>().Select(x => x.Name));
            Assert.IsType<LineSeriesView>(saved.Series[1].View);
            Annotation annotation = Assert.Single(saved.Annotations.Cast<Annotation>());
            Assert.Equal("Note", annotation.Name);
            Assert.NotSame(chart.Annotations[0], annotation);
        }

        [Fact]
        public void DataTabDragCursorIsFoundAmongTheLibraryResources() {
            using(Stream cursor = AssemblyHelper.GetResourceStream(typeof(XRChartElementHelper).Assembly, "Images/ChartDesigner/DataControl/Apply.cur", true)) {
                Assert.NotNull(cursor);
                var header = new byte[4];
                cursor.Read(header, 0, 4);
                Assert.Equal(new byte[] { 0, 0, 2, 0 }, header);
            }
        }
    }
}
