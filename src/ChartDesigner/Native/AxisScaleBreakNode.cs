/*
 * Tree node for one ScaleBreak. It is captioned with the break's Name, and its visibility can
 * always be toggled through the diagram's selection model.
 */
using System.Linq.Expressions;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	[POCOViewModel]
	public class AxisScaleBreakNode : ChartCollectionItemNamedNode<ScaleBreak> {
		public static AxisScaleBreakNode Create(AxisScaleBreakCollectionNode parent, ScaleBreak scaleBreak) {
			return ViewModelSource.Create(() => new AxisScaleBreakNode(parent, scaleBreak));
		}
		protected AxisScaleBreakNode(AxisScaleBreakCollectionNode parent, ScaleBreak scaleBreak)
			: base(parent, scaleBreak) {
		}
		public override bool CanChangeVisibility {
			get {
				return true;
			}
		}
		public override bool Visible {
			get {
				// The node's visibility is the ScaleBreak's own Visible flag. ChangeVisibilityCore
				// negates that flag.
				return Component.Visible;
			}
		}

		protected override void ChangeVisibilityCore() {
			// Writes the opposite of the current Visible value inside DoWithRestoreSelection, so
			// true becomes false and false becomes true.
			DoWithRestoreSelection(() => {
				var selectionModel = ChartDiagramItem.GetDiagram().SelectionModel;
				selectionModel.SetPropertyValueCore<ScaleBreak, bool>(x => x.Visible, !Visible);
			});
		}
	}
}
