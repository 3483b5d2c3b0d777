/*
 * Tree node for the X axis of a RadarDiagram. It is a plain named node captioned with the axis
 * name, without the child collections that DiagramAxisNodeBase supplies.
 */
using System.Linq.Expressions;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	[POCOViewModel]
	public class DiagramRadarAxisXNode : ChartElementNamedNode {
		public static DiagramRadarAxisXNode Create(ChartDiagramNode parent) {
			return ViewModelSource.Create(() => new DiagramRadarAxisXNode(parent));
		}
		protected DiagramRadarAxisXNode(ChartDiagramNode parent)
			: base(parent, ((RadarDiagram)parent.Component).AxisX) {
		}
	}
}
