/*
 * Chart designer root item that keeps the report diagram item's behaviour but overrides
 * InitializeBands with an empty body, so the chart designer root sets up no report bands.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
	using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Commands;
	using DevExpress.Xpf.Diagram;
	using DevExpress.Diagram.Core;

	public class ChartDesignerRootDiagramItem : XtraReportDiagramItem {
		public ChartDesignerRootDiagramItem(XRDiagramControl diagram)
			: base(diagram) {
		}
		protected override void InitializeBands() {
		}
	}
}
