/*
 * Tree node for one Strip. It is named after the strip and always offers a visibility toggle that
 * writes through the diagram's selection model.
 */
using System.Linq.Expressions;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	[POCOViewModel]
	public class AxisStripNode : ChartCollectionItemNamedNode<Strip> {
		public static AxisStripNode Create(AxisStripCollectionNode parent, Strip strip) {
			return ViewModelSource.Create(() => new AxisStripNode(parent, strip));
		}
		protected AxisStripNode(AxisStripCollectionNode parent, Strip strip)
			: base(parent, strip) {
		}
		public override bool CanChangeVisibility {
			get {
				return true;
			}
		}
		public override bool Visible {
			get {
				// Reads the Strip's Visible flag. ChangeVisibilityCore writes back its negation.
				return Component.Visible;
			}
		}
		protected override void ChangeVisibilityCore() {
			// Inside DoWithRestoreSelection, Visible is set to the opposite of its current value:
			// true becomes false and false becomes true.
			DoWithRestoreSelection(() => {
				var selectionModel = ChartDiagramItem.GetDiagram().SelectionModel;
				selectionModel.SetPropertyValueCore<Strip, bool>(x => x.Visible, !Visible);
			});
		}
	}
}
