using System;
using DevExpress.Utils.Localization;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using Xunit;

namespace DevExpress.Xpf.Reports.UserDesigner.Tests.Localization {
    public class ReportDesignerLocalizerTests {
        [Fact]
        public void ActiveLocalizerGivesTheDesignersStrings() {
            Assert.Equal("Report Designer", ReportDesignerLocalizer.GetString(ReportDesignerStringId.RibbonPage_Designer));
            Assert.Equal("In Front", ReportDesignerLocalizer.GetString(ReportDesignerStringId.WatermarkEditor_InFront));
        }

        class GermanLocalizer : XtraLocalizer<ReportDesignerStringId> {
            public override string GetLocalizedString(ReportDesignerStringId id) { return id == ReportDesignerStringId.RibbonPage_Designer ? "Berichtsdesigner" : id.ToString(); }
            public override XtraLocalizer<ReportDesignerStringId> CreateResXLocalizer() { return this; }
        }
        static void SetLocalizerFirstThing() {
            XtraLocalizer<ReportDesignerStringId>.Active = new GermanLocalizer();
            AppDomain.CurrentDomain.SetData("caption", ReportDesignerLocalizer.GetString(ReportDesignerStringId.RibbonPage_Designer));
        }
        [Fact]
        public void ALocalizerSetBeforeTheDesignerStartsReplacesItsStrings() {
            var domain = AppDomain.CreateDomain("localized", null, AppDomain.CurrentDomain.SetupInformation);
            try {
                domain.DoCallBack(SetLocalizerFirstThing);
                Assert.Equal("Berichtsdesigner", domain.GetData("caption"));
            } finally {
                AppDomain.Unload(domain);
            }
        }
    }
}
