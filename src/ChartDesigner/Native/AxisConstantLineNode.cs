/*
 * Tree node for one ConstantLine. Its header is the line's Name, set by the named base class, and
 * its visibility can always be switched on and off.
 */
using System.Linq.Expressions;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	[POCOViewModel]
	public class AxisConstantLineNode : ChartCollectionItemNamedNode<ConstantLine> {
		public static AxisConstantLineNode Create(AxisConstantLineCollectionNode parent, ConstantLine constantLine) {
			return ViewModelSource.Create(() => new AxisConstantLineNode(parent, constantLine));
		}
		protected AxisConstantLineNode(AxisConstantLineCollectionNode parent, ConstantLine constantLine)
			: base(parent, constantLine) {
		}
		public override bool CanChangeVisibility {
			get {
				return true;
			}
		}
		public override bool Visible {
			get {
				// Visibility is read directly from the component, so the node reflects changes
				// made anywhere else.
				return Component.Visible;
			}
		}
		protected override void ChangeVisibilityCore() {
			// The new value is the negation of the current Visible value: a visible line is
			// hidden, and a hidden one is shown. It is written through the selection model inside
			// DoWithRestoreSelection.
			DoWithRestoreSelection(() => {
				var selectionModel = ChartDiagramItem.GetDiagram().SelectionModel;
				selectionModel.SetPropertyValueCore<ConstantLine, bool>(x => x.Visible, !Visible);
			});
		}
	}
}
