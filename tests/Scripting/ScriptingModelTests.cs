/*
 * Builds a report with one label under a designer host, refreshes a ScriptingModel from that
 * report and checks which components and events the scripts view would show. The model gets the
 * host, an undo manager, a test root item, an item factory that this test never calls, and an
 * observable holding an empty C# script.
 */
using System;
using System.Linq;
using DevExpress.Diagram.Core;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;
using Xunit;

namespace DevExpress.Xpf.Reports.UserDesigner.Tests.Scripting {
    public class ScriptingModelTests {
        [Fact]
        public void TheScriptsViewListsTheScriptableComponentsAndTheEventsOfTheSelectedOne() {
            var report = new XtraReport { Name = "report1" };
            var detail = new DetailBand();
            var label = new XRLabel { Name = "label1" };
            detail.Controls.Add(label);
            report.Bands.Add(detail);
            // The host is put in design mode over the report, and the label is added to the host's
            // container as well as to the band.
            var host = new DesignSite.DesignerHost(report);
            DesignSite.EnableDesignMode(report, false, host);
            host.Container.Add(label);
            var root = new TestDiagramItem();
            // The factory (not called here) captures a local: a cached static delegate over the WPF item type fails to load under Mono.
            var model = new ScriptingModel(host, new UndoManager(), root, x => { GC.KeepAlive(root); return null; }, new Observable<ScriptContent>(new ScriptContent(ScriptLanguage.CSharp, null)));

            // Refresh rebuilds the component list from the given report and selects that report.
            model.Refresh(report);
            // The report is listed first, then the label.
            Assert.Equal(new[] { "report1", "label1" }, model.ComponentModels.Select(x => x.Name));
            Assert.Same(report, model.SelectedComponentModel.Scriptable);
            // The selected component is the report, so its events include OnDataSourceDemanded.
            Assert.Contains(model.SelectedComponentEventModels, x => x.EventName == "OnDataSourceDemanded");
        }
    }
}
