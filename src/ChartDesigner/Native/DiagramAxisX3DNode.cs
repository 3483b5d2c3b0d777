/*
 * Tree node for the X axis of a 3D XY diagram. It derives from ChartElementNamedNode rather than
 * DiagramAxisNodeBase, so it has none of the 2D axis children or visibility handling.
 */
using System.Linq.Expressions;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	[POCOViewModel]
	public class DiagramAxisX3DNode : ChartElementNamedNode {
		public static DiagramAxisX3DNode Create(ChartDiagramNode parent) {
			return ViewModelSource.Create(() => new DiagramAxisX3DNode(parent));
		}
		protected DiagramAxisX3DNode(ChartDiagramNode parent)
			: base(parent, ((XYDiagram3D)parent.Component).AxisX) {
		}
	}
}
