/*
 * Base for tree nodes whose component is a ChartElementNamed. The header is the element's Name,
 * and Component is re-exposed with that narrower type.
 */
using DevExpress.XtraCharts;


namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	public abstract class ChartElementNamedNode : ChartElementNodeBase {
		protected ChartElementNamedNode(ChartElementNodeBase parent, ChartElementNamed component)
			: base(parent, component) {
		}
		public override string Header {
			get {
				return Component.Name;
			}
		}
		public new ChartElementNamed Component {
			get {
				return (ChartElementNamed)base.Component;
			}
		}
	}
}
