using System;
using System.ComponentModel;
using System.Linq;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native.Metadata;
using DevExpress.Xpf.Reports.UserDesigner.Native.PropertyConverters;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraCharts;
using DevExpress.XtraReports.UI;
using Xunit;

namespace DevExpress.Xpf.Reports.UserDesigner.Tests.PropertyEditing {
    public class PropertyMetadataTests {
        // Most providers name editor templates by theme keys or actions on diagram items, which need WPF;
        // the registration leaves those out here, and these build.
        [Fact]
        public void RegisteredMetadataReachesTheDescriptorsOfDerivedReportElements() {
            MetadataRegistrator.Register();
            var axis = new AxisX();
            PropertyDescriptor minorCount = TypeDescriptor.GetProperties(axis)["MinorCount"];
            Assert.Equal(PropertyGridKey.HideInChartDesignerOptionsTab, ((PropertyGridKeyAttribute)minorCount.Attributes[typeof(PropertyGridKeyAttribute)]).PropertyGridKey);
            minorCount.SetValue(axis, 4);
            Assert.Equal(4, axis.MinorCount);

            PropertyDescriptor source = TypeDescriptor.GetProperties(new XRSubreport(), new Attribute[] { BrowsableAttribute.Yes })["ReportSource"];
            Attribute display = source.Attributes.Cast<Attribute>().Single(x => x.GetType().Name == "DisplayAttribute");
            Assert.Equal(false, display.GetType().GetMethod("GetAutoGenerateField").Invoke(display, null));
        }

        class Weight { public decimal Kilograms; }
        class Parcel { public Weight Weight { get; set; } }
        class WeightText : IXRPropertyConverter {
            public object Convert(object value, object owner) { return ((Weight)value).Kilograms + " kg"; }
            public object ConvertBack(object value, object owner) { return new Weight { Kilograms = decimal.Parse(((string)value).Split(' ')[0]) }; }
            public Type VirtualPropertyType { get { return typeof(string); } }
            public Type PropertyType { get { return typeof(Weight); } }
        }
        [Fact]
        public void TheGridsDescriptorShowsRegisteredConverters() {
            XRConverterRegistrator.RegisterPropertyConverter<Parcel>(x => x.Weight, new WeightText());
            var parcel = new Parcel { Weight = new Weight { Kilograms = 3 } };
            PropertyDescriptor weight = new XRObjectPropertyDescriptor(TypeDescriptor.GetProperties(parcel)["Weight"]);
            Assert.Equal(typeof(string), weight.PropertyType);
            Assert.Equal("3 kg", weight.GetValue(parcel));
            weight.SetValue(parcel, "5 kg");
            Assert.Equal(5m, parcel.Weight.Kilograms);

            // A converter registered on a derived type applies to the property its base declares.
            XRConverterRegistrator.RegisterPropertyConverter<XRLabel>(x => x.Text, new ParameterBindingNameConverter());
            var label = new XRLabel();
            PropertyDescriptor text = TypeDescriptor.GetProperties(label)["Text"];
            Assert.IsType<ParameterBindingNameConverter>(new XRObjectPropertyDescriptor(text, label.GetType()).Converter);
            Assert.IsNotType<ParameterBindingNameConverter>(new XRObjectPropertyDescriptor(text, typeof(XRPanel)).Converter);
        }
    }
}
