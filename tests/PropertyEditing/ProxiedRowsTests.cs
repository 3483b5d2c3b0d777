using System.ComponentModel;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.XtraCharts;
using DevExpress.XtraReports.UI;
using Xunit;

namespace DevExpress.Xpf.Reports.UserDesigner.Tests.PropertyEditing {
    public class ProxiedRowsTests {
        // A data filter's column row converts through SeriesElementDataMemberFieldNamePropertyConverter, whose data container
        // is a proxy over the filter's series: its own GetEffectiveDataSource gives the chart's data.
        [Fact]
        public void DataFilterColumnRowShowsItsFieldInTheChartsDataAndWritesTheFieldName() {
            var source = new object();
            var chart = new XRChart { DataSource = source, DataMember = "Orders" };
            var series = new Series("Sales", ViewType.Bar);
            chart.Series.Add(series);
            var filter = new DataFilter { ColumnName = "Amount" };
            series.DataFilters.Add(filter);

            var column = new XRDiagram.XRObjectPropertyDescriptor(TypeDescriptor.GetProperties(filter)["ColumnName"], filter.GetType());
            var shown = (BindingData)column.GetValue(filter);
            Assert.Same(source, shown.Source);
            Assert.Equal("Orders.Amount", shown.Member);
            column.SetValue(filter, new BindingData(source, "Orders.Region"));
            Assert.Equal("Region", filter.ColumnName);
        }
    }
}
