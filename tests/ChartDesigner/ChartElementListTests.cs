// The chart item's element list, composed as XRChartDiagramItem.InitializeCore composes it: the designer's tree
// adds and removes series and annotations through it, and it reads a chart of many elements at once.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraCharts;
using DevExpress.XtraReports.UI;
using Xunit;
using Chart = DevExpress.XtraCharts.Native.Chart;

namespace DevExpress.Xpf.Reports.UserDesigner.Tests.ChartDesigner {
    public class ChartElementListTests {
        static IList<ChartElement> Elements(XRChart chart) {
            var freezer = new ChartDiagramFreezer(chart);
            IList<ChartElement> items = ListAdapter<ChartElement>.FromTwoLists(ListAdapter<Legend>.FromObject(() => chart.Legend, x => { throw new NotSupportedException(); }), ListAdapter<DevExpress.XtraCharts.Diagram>.FromObject(() => freezer.Diagram, x => freezer.Diagram = x));
            items = ListAdapter<ChartElement>.FromTwoLists<SeriesBase, ChartElement>(ListAdapter<SeriesBase>.FromObject(() => chart.SeriesTemplate, _ => { throw new NotSupportedException(); }), items);
            items = ListAdapter<ChartElement>.FromTwoLists(ListAdapter<ChartTitle>.FromObjectList(chart.Titles), items);
            items = ListAdapter<ChartElement>.FromTwoLists(new XRSeriesCollection(chart, freezer.Freeze, freezer.Unfreeze), items);
            items = ListAdapter<ChartElement>.FromTwoLists(ListAdapter<Legend>.FromObjectList(chart.Legends), items);
            return ListAdapter<ChartElement>.FromTwoLists(new XRAnnotationCollection<Chart, AnnotationCollection>(chart.Annotations, AnnotationUpdater.UpdateAnnotations), items);
        }

        [Fact]
        public void SeriesAndAnnotationsAddedOrRemovedInTheListAreInTheChart() {
            var chart = new XRChart();
            for(int i = 0; i < 9; i++) chart.Series.Add(new Series("S" + i, ViewType.Bar));
            chart.Titles.Add(new ChartTitle());
            chart.Annotations.Add(new TextAnnotation { Name = "Note" });
            IList<ChartElement> elements = Elements(chart);
            var watch = Stopwatch.StartNew();
            Assert.Equal(14, elements.ToList().Count);
            Assert.True(watch.ElapsedMilliseconds < 20000); // the old reading took minutes

            var added = new Series("Added", ViewType.Line);
            elements.Add(added);
            var note = new TextAnnotation { Name = "Second" };
            elements.Insert(0, note);
            Assert.Same(added, chart.Series[9]);
            Assert.Equal(new[] { "Second", "Note" }, chart.Annotations.Cast<Annotation>().Select(x => x.Name));

            Series removed = chart.Series[4];
            int index = elements.IndexOf(removed);
            elements.RemoveAt(index);
            Assert.DoesNotContain(removed, chart.Series.Cast<Series>());
            elements.Insert(index, removed);
            Assert.Same(removed, chart.Series[4]);
            Assert.Equal(index, elements.IndexOf(removed));
        }
    }
}
