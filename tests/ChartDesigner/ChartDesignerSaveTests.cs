// Tests of the chart designer's jobs that run without WPF: the copy of the edited chart that Save puts into
// the report.
using System.Linq;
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

            // The clone must be a separate chart with the same series names in order, the second
            // series' view type, and a copied annotation.
            XRChart saved = XRChartElementHelper.CloneXRChart(chart);

            Assert.NotSame(chart, saved);
            Assert.Equal(new[] { "Sales", "Costs" }, saved.Series.Cast<Series>().Select(x => x.Name));
            // Index 1 is Costs, created with ViewType.Line, so a LineSeriesView shows the view
            // type was carried over.
            Assert.IsType<LineSeriesView>(saved.Series[1].View);
            Annotation annotation = Assert.Single(saved.Annotations.Cast<Annotation>());
            Assert.Equal("Note", annotation.Name);
            // Same name but another instance: the annotation is copied, not shared with the edited
            // chart.
            Assert.NotSame(chart.Annotations[0], annotation);
        }

    }
}
