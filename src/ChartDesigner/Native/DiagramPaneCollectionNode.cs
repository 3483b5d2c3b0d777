/*
 * Lists the additional panes of a 2D XY diagram under the diagram node, with one DiagramPaneNode
 * per pane. The pane collection comes from the parent diagram component cast to XYDiagram2D, and
 * new entries are XYDiagramPane objects with default settings. The editable collection is read
 * through the designer's selection model via the Panes property.
 */
using System;
using System.Linq;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using DevExpress.XtraCharts;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native.EditingManipulators;
using DevExpress.Xpf.Reports.UserDesigner;
using DevExpress.XtraReports.UI;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExplorer.Extensions;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	[POCOViewModel]
	public class DiagramPaneCollectionNode : ChartCollectionNode<XYDiagramPane> {
		public static DiagramPaneCollectionNode Create(ChartDiagramNode parent) {
			return ViewModelSource.Create<DiagramPaneCollectionNode>(() => new DiagramPaneCollectionNode(parent));
		}
		/// <summary>
		/// Construction throws a cast error if the parent diagram is not an XYDiagram2D.
		/// </summary>
		protected DiagramPaneCollectionNode(ChartDiagramNode parent)
			: base(parent, ((XYDiagram2D)(object)parent.Component).Panes) {			
		}
		public override string Header {
			// The count covers child nodes only, and the default pane has its own separate node,
			// so it is not counted here.
			get { return string.Format("{0} ({1})", ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_Tree_AdditionalPaneCollection), Children.Count); }
		}
		protected override XYDiagramPane CreateCollectionItem() {
			return new XYDiagramPane();
		}
		protected override ChartElementNodeBase CreateNode(XYDiagramPane component) {
			return DiagramPaneNode.Create(this, component);
		}
		protected override object GetEditableCollectionCore() {
			// Panes are read from the selected XYDiagram2D, not from the XRChart as the series and
			// title collection nodes do.
			return XRDiagram.SelectionModel.GetPropertyValueCore<XYDiagram2D, XYDiagramPaneCollection>(x => x.Panes);
		}
	}
}
