/*
 * Registers the designer's property metadata, then reads attributes back through TypeDescriptor on
 * fresh report objects to check that the registration reached them. It looks at a chart axis's
 * MinorCount row and a subreport's ReportSource row.
 */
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

            // Only browsable properties are asked for, so ReportSource has to stay browsable for
            // the indexer to return a descriptor.
            PropertyDescriptor source = TypeDescriptor.GetProperties(new XRSubreport(), new Attribute[] { BrowsableAttribute.Yes })["ReportSource"];
            // The display attribute is matched by its type name, and its GetAutoGenerateField
            // method is called through reflection; the test expects false.
            Attribute display = source.Attributes.Cast<Attribute>().Single(x => x.GetType().Name == "DisplayAttribute");
            Assert.Equal(false, display.GetType().GetMethod("GetAutoGenerateField").Invoke(display, null));
        }
    }
}
