/*
 * Tests copy and paste on the design surface: a label and a cross-band line are serialized with
 * XRSerializationHelper and deserialized into the same designer host. The pasted label must point
 * to the report's existing formatting rule, with no second entry added to FormattingRuleSheet, and
 * the pasted line must keep the report's own header and detail bands.
 */
using System.ComponentModel;
using System.IO;
using System.Linq;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.XtraReports.UI;
using Xunit;

namespace DevExpress.Xpf.Reports.UserDesigner.Tests.Design {
    public class ClipboardTests {
        [Fact]
        public void PastedControlsKeepTheirRuleAndBands() {
            var report = new XtraReport();
            var header = new ReportHeaderBand { Name = "header" };
            var detail = new DetailBand { Name = "detail" };
            report.Bands.Add(header);
            report.Bands.Add(detail);
            var rule = new FormattingRule { Name = "highlight" };
            report.FormattingRuleSheet.Add(rule);
            var label = new XRLabel { Name = "label1" };
            label.FormattingRules.Add(rule);
            detail.Controls.Add(label);
            var line = new XRCrossBandLine { Name = "line1", StartBand = header, EndBand = detail };
            report.CrossBandControls.Add(line);
            var host = new DesignSite.DesignerHost(report);
            DesignSite.EnableDesignMode(report, false, host);
            // Every component the copied controls refer to is registered in the host's container
            // under its Name.
            foreach(IComponent component in new IComponent[] { header, detail, rule, label, line })
                host.Container.Add(component, (string)TypeDescriptor.GetProperties(component)["Name"].GetValue(component));

            var stream = new MemoryStream();
            XRSerializationHelper.SerializeControl(new IComponent[] { label, line }, stream);
            // stream.ToArray() feeds a new stream read from the start; pasted holds the label,
            // then the line.
            var pasted = XRSerializationHelper.DeserializeControl(new MemoryStream(stream.ToArray()), host).ToArray();

            var pastedLabel = (XRLabel)pasted[0];
            Assert.Same(rule, pastedLabel.FormattingRules.Single());
            Assert.Single(report.FormattingRuleSheet);
            var pastedLine = (XRCrossBandLine)pasted[1];
            Assert.Same(header, pastedLine.StartBand);
            Assert.Same(detail, pastedLine.EndBand);
        }
    }
}
