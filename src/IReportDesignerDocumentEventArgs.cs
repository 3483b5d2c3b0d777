/*
 * Event argument contract that exposes the ReportDesignerDocument the event concerns.
 */
namespace DevExpress.Xpf.Reports.UserDesigner {
    public interface IReportDesignerDocumentEventArgs {
        ReportDesignerDocument Document { get; }
    }
}
