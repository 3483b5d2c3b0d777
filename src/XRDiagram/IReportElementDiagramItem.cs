/*
 * Lets a diagram item expose layout properties specific to report elements.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	using DevExpress.Diagram.Core;
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout;

	public interface IReportElementDiagramItem : IDiagramItem {
		ReportElementLayoutProperties LayoutProperties { get; }
	}
}
