/*
 * Finds the report a control belongs to, treating a detail report band as its own report, and maps
 * that report to the matching diagram container item.
 */
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public static class XRControlToReportExtensions {
        public static XtraReportBase GetReport(this XRControl control) {
            if(control is DetailReportBand)
                return (DetailReportBand)control;
            return control.Report;
        }

        public static IXRDiagramContainer GetReport(this XRControlDiagramItem xrItem) {
            XtraReportDiagramItem diagram = XRDiagramItemBase.GetDiagram(xrItem).With(x => x.RootItem);
            // A missing diagram or root item gives null.
            if(diagram == null)
                return null;
            XtraReportBase report = GetReport(xrItem.XRObject);
            // The main report returns the root item directly; a nested report is looked up through
            // the factory's model.
            if(report == diagram.XRObject)
                return diagram;
            return (IXRDiagramContainer)diagram.Factory.GetModel(report);
        }
    }
}
