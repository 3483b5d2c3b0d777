/*
 * Creates diagram items for a chart's elements. Edit actions come from the owner's report site, or
 * are null while the owner has no report, and each new item is initialized with its element and
 * owner.
 */
using DevExpress.XtraCharts;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Containers;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public sealed class XRChartElementModelFactory : ModelFactory<ChartElement, XRChartElementDiagramItem> {
        public XRChartElementModelFactory(XRChartDiagramItem owner)
            : base(element => owner.Report != null ? ContainerDiagramItem.GetEditActions(element, owner.Report.Site, owner.GetIReportModelOwnerService()) : null, (item, element) => item.Initialize(element, owner)) {
            RegisterModels<XRChartElementModelFactory>(owner.GetIReportModelOwnerService());
        }
    }
}
