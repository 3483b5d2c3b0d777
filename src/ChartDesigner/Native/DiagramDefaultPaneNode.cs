/*
 * Shows the default pane of a 2D XY diagram as a named tree node whose visibility can be toggled.
 * The parent diagram node's component is cast to XYDiagram2D to reach its DefaultPane. Toggling
 * writes the inverted Visible flag through the designer's selection model and restores the
 * previous selection.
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
	public class DiagramDefaultPaneNode : ChartElementNamedNode {
		public static DiagramDefaultPaneNode Create(ChartDiagramNode parent) {
			return ViewModelSource.Create<DiagramDefaultPaneNode>(() => new DiagramDefaultPaneNode(parent));
		}
		/// <summary>
		/// The parent's component must be an XYDiagram2D, because any other diagram type makes this
		/// cast throw.
		/// </summary>
		protected DiagramDefaultPaneNode(ChartDiagramNode parent)
			: base(parent, ((XYDiagram2D)(object)parent.Component).DefaultPane) {
		}
		public override bool CanChangeVisibility {
			get {
				return true;
			}
		}
		/// <summary>
		/// Hides the base Component with the pane type. The cast relies on the base holding the
		/// DefaultPane passed to the constructor.
		/// </summary>
		public new XYDiagramDefaultPane Component {
			get {
				return (XYDiagramDefaultPane)(object)base.Component;
			}
		}
		public override bool Visible {
			get {
				return Component.Visible;
			}
		}
		protected override void ChangeVisibilityCore() {
			// The new value is the inverse of the current Visible, so a visible default pane is
			// set to false.
			DoWithRestoreSelection(() => ChartDiagramItem.GetDiagram().SelectionModel.SetPropertyValueCore<XYDiagramDefaultPane, bool>(x => x.Visible, !Visible));
		}
	}
}
