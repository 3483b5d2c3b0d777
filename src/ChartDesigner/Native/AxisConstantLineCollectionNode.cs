/*
 * Builds the designer tree node that lists an axis's constant lines, with one child node for each
 * ConstantLine. The constructor passes the parent axis's ConstantLines collection to the base
 * class. The overrides supply a new ConstantLine for each added item and an AxisConstantLineNode
 * to show it. Edits read the collection through the diagram's selection model.
 */
using System;
using System.Linq.Expressions;
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	[POCOViewModel]
	public class AxisConstantLineCollectionNode : ChartCollectionNode<ConstantLine> {
		public static AxisConstantLineCollectionNode Create(DiagramAxisNodeBase parent) {
			return ViewModelSource.Create(() => new AxisConstantLineCollectionNode(parent));
		}
		protected AxisConstantLineCollectionNode(DiagramAxisNodeBase parent)
			: base(parent, parent.Component.ConstantLines) {
		}
		public override string Header {
			get {
				// The caption is the localized collection name followed by the number of child
				// nodes in parentheses, so three lines give "name (3)".
				return string.Format("{0} ({1})", ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_Tree_ConstantLineCollection), Children.Count);
			}
		}
		protected override ConstantLine CreateCollectionItem() {
			return new ConstantLine();
		}
		protected override ChartElementNodeBase CreateNode(ConstantLine component) {
			return AxisConstantLineNode.Create(this, component);
		}
		protected override object GetEditableCollectionCore() {
			// The collection is read through the selection model on Axis2D, not taken from the
			// stored parent axis.
			return XRDiagram.SelectionModel.GetPropertyValueCore<Axis2D, ConstantLineCollection>(x => x.ConstantLines);
		}
	}
}
