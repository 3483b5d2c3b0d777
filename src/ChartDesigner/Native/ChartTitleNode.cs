/*
 * Shows one chart title as a tree node whose visibility can be toggled. The title's three-state
 * Visibility is reduced to a boolean. Toggling writes the opposite explicit value through the
 * designer's selection model, and the selection is restored afterwards.
 */
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using DevExpress.Utils;
using DevExpress.XtraCharts;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native.EditingManipulators;
using DevExpress.Xpf.Reports.UserDesigner;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Reports.UserDesigner.Localization;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	[POCOViewModel]
	public class ChartTitleNode : ChartCollectionItemNode<ChartTitle> {
		public static ChartTitleNode Create(ChartTitleCollectionNode titlesNode, ChartTitle title) {
			return ViewModelSource.Create<ChartTitleNode>(() => new ChartTitleNode(titlesNode, title));
		}
		protected ChartTitleNode(ChartTitleCollectionNode titlesNode, ChartTitle title)
			: base(titlesNode, title) { }
		public override string Header {
			get { return ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_Tree_ChartTitle); }
		}
		public override bool CanChangeVisibility {
			get { return true; }
		}
		public override bool Visible {
			get {
				// Default counts as visible, so only an explicit False hides the title in the
				// tree.
				return Component.Visibility == DefaultBoolean.True || Component.Visibility == DefaultBoolean.Default;
			}
		}
		protected override void ChangeVisibilityCore() {
			// The toggle always writes an explicit value. A title at Default or True becomes
			// False, and one at False becomes True, so Default is never written back here.
			DoWithRestoreSelection(() => ChartDiagramItem.GetDiagram().SelectionModel.SetPropertyValueCore<ChartTitle, DefaultBoolean>(x => x.Visibility, Visible ? DefaultBoolean.False : DefaultBoolean.True));
		}
	}
}
