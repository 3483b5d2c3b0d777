/*
 * Checks that the scripting service finds methods in a script only by an exact name match and only
 * with the parser of the script's language, reports a line number for each method, and offers as
 * event handlers just the methods whose parameters fit the named event. The script is plain text
 * wrapped in a ScriptContent, so one service instance handles every language and every script.
 */
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;
using Xunit;

namespace DevExpress.Xpf.Reports.UserDesigner.Tests.Scripting {
    public class MethodsParsingServiceTests {
        /// <summary>
        /// Four methods with different signatures: one taking a fully qualified System.EventArgs,
        /// one taking an int, one taking EventArgs and one taking PrintEventArgs.
        /// </summary>
        const string Script =
            "private void label1_BeforePrint(object sender, System.EventArgs e) {\n}\n" +
            "private void Helper(int count) {\n}\n" +
            "private void SharedHandler(object sender, EventArgs e) {\n}\n" +
            "private void PrintHandler(object sender, PrintEventArgs e) {\n}\n";

        [Fact]
        public void FindsMethodsAndOffersThoseMatchingTheEventSignature() {
            var service = new MethodsParsingService();
            var content = new ScriptContent(ScriptLanguage.CSharp, Script);
            Assert.True(service.ContainsMethod(content, "Helper"));
            // Name matching is case-sensitive, so "helper" is not found although "Helper" is.
            Assert.False(service.ContainsMethod(content, "helper"));
            Assert.Equal(0, service.GetMethodLine(content, "Missing"));
            // Helper is declared after label1_BeforePrint in the script, so its line number must
            // be the larger of the two.
            Assert.True(service.GetMethodLine(content, "Helper") > service.GetMethodLine(content, "label1_BeforePrint"));

            // The label sits in a band of a report, and it is the control whose event the
            // compatible handlers are listed for.
            var label = new XRLabel { Name = "label1" };
            var report = new XtraReport();
            var detail = new DetailBand();
            detail.Controls.Add(label);
            report.Bands.Add(detail);
            // Helper never appears in either list. For OnBeforePrint the test expects
            // label1_BeforePrint to be left out, even though OnAfterPrint below offers it.
            Assert.Equal(new[] { "SharedHandler", "PrintHandler" }, service.GetCompatibleMethodsNames(content, label, "OnBeforePrint"));
            // PrintHandler is not offered for OnAfterPrint, so a PrintEventArgs parameter only
            // fits events that pass that type.
            Assert.Equal(new[] { "label1_BeforePrint", "SharedHandler" }, service.GetCompatibleMethodsNames(content, label, "OnAfterPrint"));
        }

        [Fact]
        public void ParsesWithTheParserOfTheScriptLanguage() {
            var service = new MethodsParsingService();
            const string vb = "Private Sub Detail_BeforePrint(ByVal sender As Object, ByVal e As System.EventArgs)\nEnd Sub\n";
            Assert.True(service.ContainsMethod(new ScriptContent(ScriptLanguage.VisualBasic, vb), "Detail_BeforePrint"));
            // The same Visual Basic text read as C# yields no method, so the parser is chosen by
            // the content's language and not by the text.
            Assert.False(service.ContainsMethod(new ScriptContent(ScriptLanguage.CSharp, vb), "Detail_BeforePrint"));
            const string js = "var count = 0; function OnPrint(sender, e) { count++; }\n";
            Assert.True(service.ContainsMethod(new ScriptContent(ScriptLanguage.JScript, js), "OnPrint"));
            Assert.False(service.ContainsMethod(new ScriptContent(ScriptLanguage.CSharp, js), "OnPrint"));
            // A script whose text is null contains no method and does not throw.
            Assert.False(service.ContainsMethod(new ScriptContent(ScriptLanguage.CSharp, null), "OnPrint"));
        }
    }
}
