/*
 * Checks property rows that read and write through a proxy or a converter rather than the property
 * itself. One test shows a chart data filter's column as a path in the chart's data. The other
 * registers a converter for one derived label type on the shared Padding row, putting it into a
 * static table and taking it out again in finally.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.XtraCharts;
using DevExpress.XtraPrinting;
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

            // GetValue returns BindingData over the chart's DataSource, with the chart's
            // DataMember put before the column, so Amount gives Orders.Amount. SetValue takes that
            // prefix off again, so Orders.Region is stored as Region.
            var column = new XRDiagram.XRObjectPropertyDescriptor(TypeDescriptor.GetProperties(filter)["ColumnName"], filter.GetType());
            var shown = (BindingData)column.GetValue(filter);
            Assert.Same(source, shown.Source);
            Assert.Equal("Orders.Amount", shown.Member);
            column.SetValue(filter, new BindingData(source, "Orders.Region"));
            Assert.Equal("Region", filter.ColumnName);
        }

        public class MoneyLabel : XRLabel { }
        /// <summary>
        /// Holder is the owner the proxy row is read from; its Control field is what the selector
        /// returns.
        /// </summary>
        public class Holder { public XRControl Control; }
        // Padding as "left/right/top/bottom" text.
        class PaddingText : IXRPropertyConverter {
            public Type PropertyType { get { return typeof(PaddingInfo); } }
            public Type VirtualPropertyType { get { return typeof(string); } }
            public object Convert(object value, object owner) { var p = (PaddingInfo)value; return string.Join("/", p.Left, p.Right, p.Top, p.Bottom); }
            /// <summary>
            /// Splits on '/' and parses the first four parts as int, so "5/5/5/5" gives
            /// PaddingInfo(5, 5, 5, 5); text with fewer than four parts throws
            /// IndexOutOfRangeException.
            /// </summary>
            public object ConvertBack(object value, object owner) { var n = Array.ConvertAll(((string)value).Split('/'), int.Parse); return new PaddingInfo(n[0], n[1], n[2], n[3]); }
        }
        // The effective-value rows (Padding, BackColor, borders) are one proxy descriptor over XRControl's property for every control.
        [Fact]
        public void AConverterRegisteredForADerivedControlAppliesToItsProxiedRowOnly() {
            XRConverterRegistrator.RegisterPropertyConverter<MoneyLabel>(x => x.Padding, new PaddingText());
            try {
                // One descriptor over XRControl's Padding, reaching the control through
                // Holder.Control; whether the converter applies depends on the reached control's
                // type.
                var padding = XRProxyPropertyDescriptor.Create<Holder>(TypeDescriptor.GetProperties(typeof(XRControl))["Padding"], x => x.Control);
                var money = new Holder { Control = new MoneyLabel { Padding = new PaddingInfo(1, 2, 3, 4) } };
                Assert.Equal("1/2/3/4", padding.GetValue(money));
                padding.SetValue(money, "5/5/5/5");
                Assert.Equal(5, money.Control.Padding.All);

                var plain = new Holder { Control = new XRLabel { Padding = new PaddingInfo(1, 2, 3, 4) } };
                // An XRLabel that is not a MoneyLabel has no converter, so the raw PaddingInfo
                // comes back.
                Assert.Equal(new PaddingInfo(1, 2, 3, 4), padding.GetValue(plain));
            } finally {
                // The registry is a private static dictionary keyed by control type and property
                // name; without this removal the converter would stay registered for other tests
                // in the same process.
                var converters = (IDictionary)typeof(XRProxyPropertyDescriptor).GetField("propertyConverters", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                converters.Remove(Tuple.Create(typeof(MoneyLabel), "Padding"));
            }
        }
    }
}
