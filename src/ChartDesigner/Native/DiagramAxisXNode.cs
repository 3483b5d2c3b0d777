/*
 * Tree node for the primary X axis of a 2D XY diagram. Its children, visibility toggle and routing
 * of new constant lines, strips and scale breaks come from DiagramAxisNodeBase.
 */
using System.Linq.Expressions;
using DevExpress.Diagram.Core;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	[POCOViewModel]
	public class DiagramAxisXNode : DiagramAxisNodeBase {
		public static DiagramAxisXNode Create(ChartDiagramNode parent) {
			return ViewModelSource.Create(() => new DiagramAxisXNode(parent));
		}
		protected DiagramAxisXNode(ChartDiagramNode parent)
			: base(parent, ((IXYDiagram2D)parent.Component).AxisX) {
		}
	}
}
