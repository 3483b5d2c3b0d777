/*
 * Builds the tree node that lists an axis's scale breaks, with one AxisScaleBreakNode for each
 * ScaleBreak. Scale breaks exist only on Axis, not on every Axis2D. For that reason the
 * constructor casts the parent's component, and DiagramAxisNodeBase creates this node only when
 * its component is an Axis. Edits read the collection through the selection model.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	[POCOViewModel]
	public class AxisScaleBreakCollectionNode : ChartCollectionNode<ScaleBreak> {
		public static AxisScaleBreakCollectionNode Create(DiagramAxisNodeBase parent) {
			return ViewModelSource.Create(() => new AxisScaleBreakCollectionNode(parent));
		}
		protected AxisScaleBreakCollectionNode(DiagramAxisNodeBase parent)
			: base(parent, ((Axis)parent.Component).ScaleBreaks) {
		}
		public override string Header {
			get {
				// Same caption pattern as the other axis collections: localized name plus child
				// count, for example "name (2)".
				return string.Format("{0} ({1})", ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_Tree_ScaleBreakCollection), Children.Count);
			}
		}
		protected override ScaleBreak CreateCollectionItem() {
			return new ScaleBreak();
		}
		protected override ChartElementNodeBase CreateNode(ScaleBreak component) {
			return AxisScaleBreakNode.Create(this, component);
		}
		protected override object GetEditableCollectionCore() {
			// The selection model is typed on Axis here, because ScaleBreaks is declared on Axis.
			return XRDiagram.SelectionModel.GetPropertyValueCore<Axis, ScaleBreakCollection>(x => x.ScaleBreaks);
		}
	}
}
