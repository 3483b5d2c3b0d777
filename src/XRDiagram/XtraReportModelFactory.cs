/*
 * Creates the diagram item for a report. The action callback returns an empty sequence for an
 * element that implements IXtraReportOwner and null otherwise, and each item is initialized with
 * the report and owner.
 */
using System.Drawing.Design;
using System.Linq;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public sealed class XtraReportModelFactory : ModelFactory<XtraReport, XtraReportDiagramItem> {
        public XtraReportModelFactory(IReportModelOwner owner)
            : base(item => item is IXtraReportOwner ? Enumerable.Empty<DevExpress.XtraReports.Design.XRComponentDesignerAction>() : null, (item, report) => item.Initialize(report, owner)) {
            RegisterModels<XtraReportModelFactory>(owner);
        }
    }
   
}
