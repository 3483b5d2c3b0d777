/*
 * Provides the chart designer tree node for a radar diagram's Y axis, including a visibility
 * toggle.
 */
using DevExpress.Diagram.Core;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.XtraCharts;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	[POCOViewModel]
	public class DiagramRadarAxisYNode : ChartElementNamedNode {
		public static DiagramRadarAxisYNode Create(ChartDiagramNode parent) {
			return ViewModelSource.Create(() => new DiagramRadarAxisYNode(parent));
		}
		protected DiagramRadarAxisYNode(ChartDiagramNode parent)
			: base(parent, ((RadarDiagram)parent.Component).AxisY) {
		}
		public override bool CanChangeVisibility {
			get { return true; }
		}
		public new RadarAxisY Component {
			get { return (RadarAxisY)base.Component; }
		}
		public override bool Visible {
			get { return Component.Visible; }
		}
		protected override void ChangeVisibilityCore() {
			DoWithRestoreSelection(() => {
				SelectionModel<IDiagramItem> selection = ChartDiagramItem.GetDiagram().SelectionModel;
				// Sets Visible to the negation of its current value through the diagram's
				// selection model, inside DoWithRestoreSelection.
				selection.SetPropertyValueCore<RadarAxisY, bool>(x => x.Visible, !Visible);
			});
		}
	}
}
