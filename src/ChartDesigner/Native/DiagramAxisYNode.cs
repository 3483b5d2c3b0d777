/*
 * Tree node for the primary Y axis of a 2D XY diagram. It inherits from DiagramAxisNodeBase the
 * constant line, strip and scale break children and the visibility toggle.
 */
using System.Linq.Expressions;
using DevExpress.Diagram.Core;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	[POCOViewModel]
	public class DiagramAxisYNode : DiagramAxisNodeBase {
		public static DiagramAxisYNode Create(ChartDiagramNode parent) {
			return ViewModelSource.Create(() => new DiagramAxisYNode(parent));
		}
		protected DiagramAxisYNode(ChartDiagramNode parent)
			: base(parent, ((IXYDiagram2D)parent.Component).AxisY) {
		}
	}
}
