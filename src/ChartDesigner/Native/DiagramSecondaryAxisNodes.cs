/*
 * The tree nodes of a diagram's secondary X and Y axes: each is an axis node (with its constant
 * lines, strips and scale breaks below it) that can be deleted from its collection.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	[POCOViewModel]
	public class DiagramSecondaryAxisXNode<T> : DiagramAxisCollectionItemNodeBase where T : Axis2D, new() {
		public static DiagramSecondaryAxisXNode<T> Create(DiagramSecondaryAxesXCollectionNode<T> parent, T axis) {
			return ViewModelSource.Create(() => new DiagramSecondaryAxisXNode<T>(parent, axis));
		}
		protected DiagramSecondaryAxisXNode(DiagramSecondaryAxesXCollectionNode<T> parent, T axis)
			: base(parent, axis) {
		}
	}
	[POCOViewModel]
	public class DiagramSecondaryAxisYNode<T> : DiagramAxisCollectionItemNodeBase where T : Axis2D, new() {
		public static DiagramSecondaryAxisYNode<T> Create(DiagramSecondaryAxesYCollectionNode<T> parent, T axis) {
			return ViewModelSource.Create(() => new DiagramSecondaryAxisYNode<T>(parent, axis));
		}
		protected DiagramSecondaryAxisYNode(DiagramSecondaryAxesYCollectionNode<T> parent, T axis)
			: base(parent, axis) {
		}
	}
}
