/*
 * Tests rules of the design surface: where GetOrderedBandIndex places a band and the level it
 * writes back to a new one, how DesignSite.DesignerHost names the components it creates and checks
 * renames, and that DoWithDesignMode sites a report only while its action runs.
 */
using System;
using System.ComponentModel;
using System.Linq;
using DevExpress.Xpf.Reports.UserDesigner.Helpers;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.XtraReports.UI;
using Xunit;

namespace DevExpress.Xpf.Reports.UserDesigner.Tests.Design {
    public class DesignSurfaceRulesTests {
        [Fact]
        public void NewBandsGetTheLevelOfTheNextFreeGroupOrDetailReport() {
            var report = new XtraReport();
            var detail = new DetailBand();
            report.Bands.Add(detail);
            report.Bands.Add(new GroupHeaderBand { Level = 0 });
            report.Bands.Add(new GroupFooterBand { Level = 0 });
            report.Bands.Add(new GroupHeaderBand { Level = 1 });
            report.Bands.Add(new DetailReportBand());
            // With groups at levels 0 and 1 and a detail report already present, the detail band's
            // ordered index is 2.
            Assert.Equal(2, report.GetOrderedBandIndex(detail));

            // GetOrderedBandIndex also rewrites a new group header's level: 5 drops to 2, the next
            // level after the headers at 0 and 1, while -1 is left as it is.
            var header = new GroupHeaderBand { Level = 5 };
            report.GetOrderedBandIndex(header);
            Assert.Equal(2, header.Level);
            var unplacedHeader = new GroupHeaderBand { Level = -1 };
            report.GetOrderedBandIndex(unplacedHeader);
            Assert.Equal(-1, unplacedHeader.Level);
            // A new detail report band gets level 1 because one detail report is already in the
            // report.
            var detailReport = new DetailReportBand();
            report.GetOrderedBandIndex(detailReport);
            Assert.Equal(1, detailReport.Level);
        }
        [Fact]
        public void DesignerHostNamesNewControlsUniquelyAndGuardsRenames() {
            var report = new XtraReport();
            var host = new DesignSite.DesignerHost(report);
            var first = (XRLabel)host.CreateComponent(typeof(XRLabel));
            var second = (XRLabel)host.CreateComponent(typeof(XRLabel));
            Assert.Equal("label1", first.Site.Name);
            Assert.Equal("label2", second.Site.Name);
            // Renames are checked against the other names without regard to case, and a name that
            // starts with a digit is refused.
            Assert.Throws<ArgumentException>(() => second.Site.Name = "LABEL1");
            Assert.Throws<ArgumentException>(() => second.Site.Name = "1st label");
            string shown = null;
            ((DesignSite)second.Site).NameOwner = x => shown = x;
            second.Site.Name = "TotalLabel";
            Assert.Equal("TotalLabel", shown);
            // After label2 is renamed, CreateValidName offers label2 again, because only names
            // currently in use are taken.
            Assert.Equal("label2", host.CreateValidName(typeof(XRLabel)));
            host.DestroyComponent(first);
            // Destroying a component removes it from the host's container, and the report stays
            // there as the first component.
            Assert.Equal(new IComponent[] { report, second }, host.Container.Components.Cast<IComponent>());
        }
        [Fact]
        public void DesignModeLastsOnlyForTheAction() {
            var report = new XtraReport();
            bool designMode = false;
            // Inside the action the report's site is a DesignSite in design mode; afterwards the
            // report has no site again.
            DesignSite.DoWithDesignMode(report, r => designMode = r.Site is DesignSite && r.Site.DesignMode);
            Assert.True(designMode);
            Assert.Null(report.Site);
        }
    }
}
