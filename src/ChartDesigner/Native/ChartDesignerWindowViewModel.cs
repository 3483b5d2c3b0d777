using DevExpress.Utils;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native
{
    public class ChartDesignerWindowViewModel : ImmutableObject
    {
        readonly XtraReportDiagramItem reportModel;
        readonly XRChartDiagramItem xrChartDiagramItem;

        public ChartDesignerWindowViewModel(XtraReportDiagramItem reportModel, XRChartDiagramItem xrChartDiagramItem)
        {
            this.reportModel = reportModel;
            this.xrChartDiagramItem = xrChartDiagramItem;
        }

        public XtraReportDiagramItem ReportModel { get { return reportModel; } }
        public XRChartDiagramItem XRChartDiagramItem { get { return xrChartDiagramItem; } }
        // Set by the designer shown on this view model: puts the edited copy of the chart into the report when its save command can run (there is an edit to undo).
        internal System.Action Apply { get; set; }
    }
}
