using DevExpress.Xpf.Reports.UserDesigner.Localization;
using Xunit;

namespace DevExpress.Xpf.Reports.UserDesigner.Tests.Localization {
    public class ReportDesignerLocalizerTests {
        [Fact]
        public void ActiveLocalizerGivesTheDesignersStrings() {
            Assert.Equal("Report Designer", ReportDesignerLocalizer.GetString(ReportDesignerStringId.RibbonPage_Designer));
            Assert.Equal("In Front", ReportDesignerLocalizer.GetString(ReportDesignerStringId.WatermarkEditor_InFront));
        }
    }
}
