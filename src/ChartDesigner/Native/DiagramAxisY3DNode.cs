/*
 * Tree node for the Y axis of a 3D XY diagram. It is a plain named node, so it gets none of
 * DiagramAxisNodeBase's child collections or visibility handling.
 */
using System.Linq.Expressions;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	[POCOViewModel]
	public class DiagramAxisY3DNode : ChartElementNamedNode {
		public static DiagramAxisY3DNode Create(ChartDiagramNode parent) {
			return ViewModelSource.Create(() => new DiagramAxisY3DNode(parent));
		}
		protected DiagramAxisY3DNode(ChartDiagramNode parent)
			: base(parent, ((XYDiagram3D)parent.Component).AxisY) {
		}
	}
}
