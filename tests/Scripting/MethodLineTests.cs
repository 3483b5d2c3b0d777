using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;
using Xunit;

namespace DevExpress.Xpf.Reports.UserDesigner.Tests.Scripting {
    public class MethodLineTests {
        [Fact]
        public void AHandlerAfterBlankLinesIsFoundOnItsOwnLine() {
            var scripts = new XRLabel { Name = "label1" }.Scripts;
            string script = "// report scripts\n\n\n" + scripts.GenerateDefaultEventScript("OnBeforePrint").Replace("\r\n", "\n");
            var service = new MethodsParsingService();
            Assert.Equal(4, service.GetMethodLine(new ScriptContent(ScriptLanguage.CSharp, script), "label1_BeforePrint"));
            string vb = "' report scripts\n\nPrivate Sub Detail_BeforePrint(ByVal sender As Object, ByVal e As System.EventArgs)\nEnd Sub\n";
            Assert.Equal(3, service.GetMethodLine(new ScriptContent(ScriptLanguage.VisualBasic, vb), "Detail_BeforePrint"));
        }
    }
}
