using System;
using System.ComponentModel;
using System.Linq;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Reports.UserDesigner.Native.PropertyConverters;
using DevExpress.XtraReports;
using Xunit;

namespace DevExpress.Xpf.Reports.UserDesigner.Tests.PropertyEditing {
    public class PropertyConvertersTests {
        // The parameter Value row writes through ParameterValuePropertyConverter, which converts what the editor gives.
        [Fact]
        public void ParameterValueTakesTypedTextInTheParametersTypeOrTellsWhyNot() {
            Assert.Equal(2025, ParameterValueProcessor.ConverterValue("2025", typeof(int), false));
            Assert.Equal(new[] { 1, 2 }, ParameterValueProcessor.ConverterValue(new[] { "1", "2" }, typeof(int), true));
            var error = Assert.ThrowsAny<Exception>(() => ParameterValueProcessor.ConverterValue("many", typeof(int), false));
            Assert.Contains("many", error.Message);
        }
        // A group's sorting summary expands into rows whose field name shows its path in the report's data and writes back the field's name.
        [Fact]
        public void SortingSummaryFieldRowShowsThePathInTheReportsDataAndWritesTheFieldName() {
            var source = new object();
            var report = new XtraReport { DataSource = source, DataMember = "Orders" };
            var band = new GroupHeaderBand();
            report.Bands.Add(band);
            band.SortingSummary.FieldName = "Amount";
            var summary = new XRDiagram.XRObjectPropertyDescriptor(TypeDescriptor.GetProperties(band)["SortingSummary"], band.GetType());
            var row = summary.Converter.GetProperties(band.SortingSummary)["FieldName"];
            var shown = (Native.ReportExtensions.BindingData)row.GetValue(band.SortingSummary);
            Assert.Equal("Orders.Amount", shown.Member);
            Assert.Same(source, shown.Source);
            row.SetValue(band.SortingSummary, new Native.ReportExtensions.BindingData(source, "Orders.Total"));
            Assert.Equal("Total", band.SortingSummary.FieldName);
            row.SetValue(band.SortingSummary, row.Converter.ConvertFromString("Orders.Quantity"));
            Assert.Equal("Quantity", band.SortingSummary.FieldName);
        }
        // A group band's GroupFields items list their rows through the collection row's converter: with no data source a field name is plain text.
        [Fact]
        public void GroupFieldItemRowShowsPlainTextWithoutADataSource() {
            var report = new XtraReport { DataMember = "Orders" };
            var band = new GroupHeaderBand();
            report.Bands.Add(band);
            var field = new GroupField("Amount");
            band.GroupFields.Add(field);
            var groupFields = new XRDiagram.XRObjectPropertyDescriptor(TypeDescriptor.GetProperties(band)["GroupFields"], band.GetType());
            var row = groupFields.Converter.GetProperties(field)["FieldName"];
            Assert.Equal("Amount", row.GetValue(field));
            row.SetValue(field, row.Converter.ConvertFromString("Total"));
            Assert.Equal("Total", field.FieldName);
        }
    }
}
