/*
 * Shows one additional pane of an XY diagram as a named collection item node that can be shown or
 * hidden. Its visible state mirrors the pane's Visible flag. Toggling sets the inverse through the
 * designer's selection model, inside a call that restores the selection afterwards.
 */
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native.EditingManipulators;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExplorer.Extensions;
using DevExpress.XtraCharts;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	[POCOViewModel]
	public class DiagramPaneNode : ChartCollectionItemNamedNode<XYDiagramPane> {
		public static DiagramPaneNode Create(DiagramPaneCollectionNode panesNode, XYDiagramPane pane) {
			return ViewModelSource.Create<DiagramPaneNode>(() => new DiagramPaneNode(panesNode, pane));
		}
		protected DiagramPaneNode(DiagramPaneCollectionNode panesNode, XYDiagramPane pane)
			: base(panesNode, pane) {
		}
		public override bool CanChangeVisibility {
			get {
				return true;
			}
		}
		public override bool Visible {
			get {
				return Component.Visible;
			}
		}
		protected override void ChangeVisibilityCore() {
			// The inverse is computed from Visible before the write, so a visible pane is set to
			// false. The write goes through the selection model rather than the pane object,
			// wrapped in DoWithRestoreSelection.
			DoWithRestoreSelection(() => ChartDiagramItem.GetDiagram().SelectionModel.SetPropertyValueCore<XYDiagramPane, bool>(x => x.Visible, !Visible));
		}
	}
}
