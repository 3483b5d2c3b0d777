/*
 * Base classes for nodes that stand for a single item of a chart collection. Every such node
 * reports that it can be deleted. Removal is handed to ChartStructureHelper. The named variant
 * uses the element's Name as its header.
 */
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	public abstract class ChartCollectionItemNode<T> : ChartElementNodeBase where T : ChartElement {
		protected ChartCollectionItemNode(ChartCollectionNode<T> collectionNode, T chartElement)
			: base(collectionNode, chartElement) {
		}
		public override bool CanDelete {
			get {
				return true;
			}
		}
		public T Component {
			get {
				// Exposes the stored component as T. The constructor accepts only a T, so the cast
				// matches what was passed in.
				return (T)base.Component;
			}
		}
		public override void Remove() {
			ChartStructureHelper.RemoveCollectionItemNode(this);
		}
	}
	public abstract class ChartCollectionItemNamedNode<T> : ChartCollectionItemNode<T> where T : ChartElementNamed {
		protected ChartCollectionItemNamedNode(ChartCollectionNode<T> collectionNode, T chartElement)
			: base(collectionNode, chartElement) {
		}
		public override string Header {
			get {
				return Component.Name;
			}
		}
	}
}
