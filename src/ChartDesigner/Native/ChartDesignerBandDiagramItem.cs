/*
 * A chart designer variant of the band diagram item that differs only in its controller.
 * CreateXRItemController returns a nested controller whose NeedToCreateHeaderAdorner returns
 * false, while the base BandDiagramItemController returns true, so header adorners are not
 * requested for these bands. All other band behaviour is inherited unchanged.
 */
using DevExpress.Xpf.Reports.UserDesigner;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.BandsTree;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Reports;
using DevExpress.Xpf.Reports.UserDesigner.ReportExplorer;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout;
using DevExpress.Xpf.Reports.UserDesigner.ReportExplorer.ReportContainer;
using System.Linq.Expressions;
using DevExpress.Diagram.Core.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	public class ChartDesignerBandDiagramItem : BandDiagramItem {
		protected override XRDiagramItem.XRDiagramItemControllerBase CreateXRItemController() {
			return new ChartDesignerBandDiagramItemController(this);
		}
		protected class ChartDesignerBandDiagramItemController : BandDiagramItemController {
			public ChartDesignerBandDiagramItemController(BandDiagramItem item)
				: base(item) {
			}
			protected override bool NeedToCreateHeaderAdorner() {
				return false;
			}
		}
	}
}
