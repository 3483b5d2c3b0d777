/*
 * Tests XRSeriesCollection, used as an IList<Series> over an XRChart and given a
 * ChartDiagramFreezer's Freeze and Unfreeze as callbacks, and the point value accessors. The
 * freezer's Diagram property shows its state: it holds the chart's diagram while only hidden
 * series are present and is null once a visible series is in the list. While IsBlocked is set, the
 * list's Count follows changes but the chart's Series does not. The accessors replace a point's
 * value arrays instead of writing into them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraCharts;
using DevExpress.XtraReports.UI;
using Xunit;

namespace DevExpress.Xpf.Reports.UserDesigner.Tests.ChartDesigner {
    public class SeriesCollectionTests {
        [Fact]
        public void FirstVisibleSeriesFreezesTheDiagramAndRemovingTheLastUnfreezesIt() {
            var chart = new XRChart();
            var freezer = new ChartDiagramFreezer(chart);
            // Changes made through this list call back into the freezer, so its Diagram property
            // reflects what the list holds.
            IList<Series> series = new XRSeriesCollection(chart, freezer.Freeze, freezer.Unfreeze);
            var hidden = new Series { Visible = false };
            series.Add(hidden);
            Assert.Same(chart.Diagram, freezer.Diagram);

            var first = new Series();
            var second = new Series();
            series.Add(first);
            series.Insert(0, second);
            // Insert(0, second) puts second ahead of hidden, and chart.Series shows the same
            // order, so an unblocked list writes straight through to the chart.
            Assert.Equal(new[] { second, hidden, first }, chart.Series.Cast<Series>());
            Assert.Null(freezer.Diagram);

            // Removing first still leaves second visible, so Diagram stays null.
            series.Remove(first);
            Assert.Null(freezer.Diagram);
            // Index 0 is second, the last visible series, leaving only hidden (Count 1).
            series.RemoveAt(0);
            Assert.Equal(1, series.Count);
            Assert.Same(chart.Diagram, freezer.Diagram);
            Assert.Throws<InvalidOperationException>(() => freezer.Unfreeze());
        }

        [Fact]
        public void BlockedCollectionOnlyCountsChanges() {
            var chart = new XRChart();
            var freezer = new ChartDiagramFreezer(chart);
            var collection = new XRSeriesCollection(chart, freezer.Freeze, freezer.Unfreeze);
            IList<Series> series = collection;
            var existing = new Series();
            series.Add(existing);
            // While blocked, one remove and two adds give 1 + 2 - 1 = 2 on the list, yet
            // chart.Series still holds only existing.
            collection.IsBlocked = true;
            series.Add(new Series());
            series.Add(new Series());
            series.Remove(existing);
            Assert.Equal(2, series.Count);
            Assert.Equal(1, chart.Series.Count);
            // Count falls back to 1, the chart's own count, so none of the blocked changes reached
            // the chart.
            collection.IsBlocked = false;
            Assert.Equal(1, series.Count);
        }

        [Fact]
        public void PointEditorsReplaceTheValueArraysWithConvertedCopies() {
            var point = new SeriesPoint("A", 1, 2);
            // The old array stays {1, 2} after the write while point.Values reads {1, 7}, so the
            // accessor assigned a new array.
            double[] values = point.Values;
            IPointValuesAccessor numbers = new NumericPointValuesAccessor(point);
            numbers[1] = 7;
            Assert.Equal(new[] { 1.0, 7.0 }, point.Values);
            Assert.Equal(new[] { 1.0, 2.0 }, values);
            Assert.Equal(7.0, numbers[1]);

            point.DateTimeValues = new[] { DateTime.MinValue };
            IPointValuesAccessor dates = new DateTimePointValuesAccessor(point);
            var date = new DateTime(2017, 5, 1);
            // The date goes in as a current-culture string and comes out as the DateTime in
            // DateTimeValues.
            dates[0] = date.ToString(System.Globalization.CultureInfo.CurrentCulture);
            Assert.Equal(new[] { date }, point.DateTimeValues);
        }
    }
}
