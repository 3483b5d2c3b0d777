/*
 * Builds the tree node that lists an axis's strips, with one AxisStripNode for each Strip. The
 * constructor passes the parent axis's Strips collection to the base class. The overrides create a
 * plain Strip for each new item. Editing goes through the diagram's selection model, typed on
 * Axis2D.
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
	public class AxisStripCollectionNode : ChartCollectionNode<Strip> {
		public static AxisStripCollectionNode Create(DiagramAxisNodeBase parent) {
			return ViewModelSource.Create(() => new AxisStripCollectionNode(parent));
		}
		protected AxisStripCollectionNode(DiagramAxisNodeBase parent)
			: base(parent, parent.Component.Strips) {
		}
		public override string Header {
			get {
				// The caption shows the localized name and the current number of child nodes, for
				// example "name (4)".
				return string.Format("{0} ({1})", ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_Tree_StripCollection), Children.Count);
			}
		}
		protected override Strip CreateCollectionItem() {
			return new Strip();
		}
		protected override ChartElementNodeBase CreateNode(Strip component) {
			return AxisStripNode.Create(this, component);
		}
		protected override object GetEditableCollectionCore() {
			// Fetches the Strips collection through the selection model rather than through the
			// stored parent axis.
			return XRDiagram.SelectionModel.GetPropertyValueCore<Axis2D, StripCollection>(x => x.Strips);
		}
	}
}
