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
        [Fact]
        public void ParameterTypeShowsFriendlyNamesAndResolvesThemBack() {
            var converter = new ParameterTypePropertyConverter();
            Assert.Equal("Number (32 bit integer)", converter.Convert(typeof(int), null));
            Assert.Equal("Date", converter.Convert(typeof(DateTime), null));
            Assert.Equal("Uri", converter.Convert(typeof(Uri), null));
            Assert.Null(converter.Convert(null, null));

            Assert.Equal(typeof(decimal), converter.ConvertBack("Number (decimal)", null));
            Assert.Equal(typeof(Uri), converter.ConvertBack(typeof(Uri).AssemblyQualifiedName, null));
            Assert.Equal(typeof(object), converter.ConvertBack("No.Such.Type", null));
            Assert.Equal(typeof(object), converter.ConvertBack("bad, name, ,", null));
            Assert.Null(converter.ConvertBack(null, null));

            var offered = converter.GetStandardValues(null).Cast<string>().ToArray();
            Assert.Equal(10, offered.Length);
            Assert.All(offered, name => Assert.Equal(name, converter.Convert(converter.ConvertBack(name, null), null)));
        }

        [Fact]
        public void ScriptLanguageOffersOnlyCSharpAndVisualBasic() {
            var converter = new ScriptLanguageTypeConverter();
            Assert.Equal(new[] { "CSharp", "VisualBasic" }, converter.GetStandardValues(null).Cast<object>().Select(x => x.ToString()));
            Assert.Equal(ScriptLanguage.JScript, converter.ConvertBack(ScriptLanguage.JScript, null));
        }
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
        // A group band's GroupFields row stays a collection row; its items' rows come through its converter, so a field name shows as plain text with no data source, else as its path in the report's data, and writes back the field's name.
        [Fact]
        public void GroupFieldItemRowShowsPlainTextOrThePathInTheReportsData() {
            var report = new XtraReport { DataMember = "Orders" };
            var band = new GroupHeaderBand();
            report.Bands.Add(band);
            var field = new GroupField("Amount");
            band.GroupFields.Add(field);
            var groupFields = new XRDiagram.XRObjectPropertyDescriptor(TypeDescriptor.GetProperties(band)["GroupFields"], band.GetType());
            Assert.False(groupFields.Converter.GetPropertiesSupported());
            var row = groupFields.Converter.GetProperties(field)["FieldName"];
            Assert.Equal("Amount", row.GetValue(field));
            row.SetValue(field, row.Converter.ConvertFromString("Total"));
            Assert.Equal("Total", field.FieldName);
            var source = new object();
            report.DataSource = source;
            Assert.Equal("Orders.Total", ((Native.ReportExtensions.BindingData)row.GetValue(field)).Member);
            row.SetValue(field, new Native.ReportExtensions.BindingData(source, "Orders.Quantity"));
            Assert.Equal("Quantity", field.FieldName);
        }
            // DisplayAttribute(AutoGenerateField = false) is what keeps a property out of the generated property grid.
        static bool AutoGenerated(PropertyDescriptor descriptor) {
            Attribute display = descriptor.Attributes.Cast<Attribute>().Single(x => x.GetType().Name == "DisplayAttribute");
            return (bool?)display.GetType().GetMethod("GetAutoGenerateField").Invoke(display, null) != false;
        }

        [Fact]
        public void DescriptorWrappersHideFromAutoGenerationButKeepValueAccess() {
            var label = new XRLabel { Text = "Total" };
            PropertyDescriptor text = TypeDescriptor.GetProperties(label)["Text"];
            PropertyDescriptor hidden = text.HideInPropertyGrid();
            Assert.False(hidden.IsBrowsable);
            Assert.False(AutoGenerated(hidden));
            Assert.Equal("Text", hidden.Name);
            hidden.SetValue(label, "Sum");
            Assert.Equal("Sum", label.Text);

            PropertyDescriptor collection = new EditableCollectionPropertyDescriptor(text);
            Assert.NotNull(collection.Attributes[typeof(UseCollectionEditorAttribute)]);
            Assert.False(AutoGenerated(collection));
            Assert.Equal("Sum", collection.GetValue(label));
        }
    }
}
