// The series points editor's value cells: a cell edit writes one value of the point through its accessor, also for the
// new point of the new-item row.
using System;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
using DevExpress.XtraCharts;
using Xunit;

namespace DevExpress.Xpf.Reports.UserDesigner.Tests.ChartDesigner {
    public class SeriesPointValuesTests {
        [Fact]
        public void EditingAValueCellReplacesThePointsValuesWithOneChanged() {
            var point = new SeriesPoint("A", 1, 2);
            double[] before = point.Values;
            IPointValuesAccessor numeric = new NumericPointValuesAccessor(point);
            numeric[1] = "5.5";
            Assert.Equal(new[] { 1d, 5.5 }, point.Values);
            Assert.Equal(new[] { 1d, 2 }, before);
            Assert.Equal(1d, numeric[0]);

            point.DateTimeValues = new[] { new DateTime(2020, 1, 1) };
            IPointValuesAccessor dates = new DateTimePointValuesAccessor(point);
            dates[0] = "2021-03-04";
            Assert.Equal(new DateTime(2021, 3, 4), point.DateTimeValues[0]);

            var added = new SeriesPoint();
            IPointValuesAccessor newRow = new NumericPointValuesAccessor(added);
            Assert.Equal(0d, newRow[0]);
            newRow[0] = "3";
            Assert.Equal(3d, added.Values[0]);
        }
    }
}
