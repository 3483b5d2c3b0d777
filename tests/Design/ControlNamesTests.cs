// A control on the design surface is named by the designer host as it joins: an unnamed one takes a name no control of the report holds.
using System.ComponentModel;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.XtraReports.UI;
using Xunit;

namespace DevExpress.Xpf.Reports.UserDesigner.Tests.Design {
    public class ControlNamesTests {
        // The designer joins each item as it attaches (a band's controls before the next band's): an unnamed one is named then.
        static void Join(IComponent component, DesignSite.DesignerHost host) {
            DesignSite.EnableDesignMode(component, false, host);
            if(string.IsNullOrEmpty(component.Site.Name))
                component.AssignName(host);
            ((DesignSite)component.Site).OnAddToDesignerHost();
        }
        [Fact]
        public void AnUnnamedControlJoiningFirstLeavesALoadedControlItsName() {
            var report = new XtraReport();
            var header = new ReportHeaderBand { Name = "header" };
            var unnamed = new XRLabel();
            header.Controls.Add(unnamed);
            var detail = new DetailBand { Name = "detail" };
            var loaded = new XRLabel { Name = "label1" };
            detail.Controls.Add(loaded);
            report.Bands.Add(header);
            report.Bands.Add(detail);
            var host = new DesignSite.DesignerHost(report);
            DesignSite.EnableDesignMode(report, false, host);
            foreach(IComponent component in new IComponent[] { unnamed, header, loaded, detail })
                Join(component, host);
            Assert.Equal("label1", loaded.Name);
            Assert.Equal("label2", unnamed.Name);
        }
    }
}
