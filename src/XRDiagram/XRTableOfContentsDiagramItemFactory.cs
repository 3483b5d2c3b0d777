/*
 * Creates diagram items for table-of-contents levels. Report is read each time actions are
 * requested, which gives null when there is no report, and every created item is initialized with
 * its level and the owning item.
 */
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Containers;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class XRTableOfContentsDiagramItemFactory : ModelFactory<XRTableOfContentsLevelBase, XRTableOfContentsLevelDiagramItemBase> {
        public XRTableOfContentsDiagramItemFactory(XRTableOfContentsDiagramItem owner)
            : base(element => owner.Report != null ? ContainerDiagramItem.GetEditActions(element, owner.Report.Site, owner.GetIReportModelOwnerService()) : null, (item, element) => item.Initialize(element, owner)) {
            RegisterModels<XRTableOfContentsDiagramItemFactory>(owner.GetIReportModelOwnerService());
        }
    }
}
