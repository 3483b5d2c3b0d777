/*
 * Damages a saved report layout in two separate places and checks that loading it fails and that
 * the storage's error message has exactly one line per problem. The layout is serialized, edited
 * as XML, written to a unique temporary file and deleted afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraReports.UI;
using Xunit;

namespace DevExpress.Xpf.Reports.UserDesigner.Tests.Storage {
    public class DamagedLayoutTests {
        [Fact]
        public void TheMessageShowsEachLoadingErrorOnALineOfItsOwn() {
            var report = new XtraReport();
            var detail = new DetailBand();
            report.Bands.Add(detail);
            detail.Controls.Add(new XRLabel { Name = "titleLabel" });
            detail.Controls.Add(new XRLabel { Name = "totalLabel" });
            // The serializer's bytes are read back as XML so that single attributes can be edited.
            var layout = XElement.Load(new MemoryStream(DefaultReportSerializer.Serialize(report)));
            Func<string, XElement> control = name => layout.Descendants().Single(x => (string)x.Attribute("Name") == name);
            // "maybe" is not a valid boolean for Visible, which is the first error.
            control("titleLabel").SetAttributeValue("Visible", "maybe");
            // The control type names an assembly called Nowhere, which the test expects not to
            // resolve. That is the second error.
            control("totalLabel").SetAttributeValue("ControlType", "Nowhere.Gauge, Nowhere");
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".repx");
            layout.Save(file);
            try {
                IReportStorage storage = new DefaultReportStorage();
                // LoadOrFail must throw instead of returning a partly loaded report.
                var error = Assert.ThrowsAny<Exception>(() => storage.LoadOrFail(file, new DefaultReportSerializer()));
                var lines = storage.GetErrorMessageOrDefault(error).Split(new[] { Environment.NewLine }, StringSplitOptions.None);
                // Two damaged controls give exactly two lines, split on Environment.NewLine.
                Assert.Equal(2, lines.Length);
            } finally {
                File.Delete(file);
            }
        }
    }
}
