/*
 * Wraps one chart Series as a node in the designer's element tree. The header adds a localized
 * marker when the series view's diagram type differs from the owning chart's diagram type. Child
 * nodes depend on whether the series has a label and on what kind of view it uses. Visibility
 * changes go through the diagram's selection model. When the last visible series is removed, one
 * diagram model is taken out of the editor list.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using DevExpress.Charts.Native;
	using DevExpress.Diagram.Core;
	using DevExpress.Diagram.Core.Native;
	using DevExpress.Mvvm.DataAnnotations;
	using DevExpress.Mvvm.POCO;
	using DevExpress.Xpf.Reports.UserDesigner.Editors;
	using DevExpress.XtraCharts;
	using DevExpress.XtraCharts.Localization;
	using DevExpress.XtraReports.UI;
	using XtraChartsDiagram = DevExpress.XtraCharts.Diagram;

	[POCOViewModel]
	public class ChartSeriesNode : ChartCollectionItemNode<Series> {
		public static ChartSeriesNode Create(ChartSeriesCollectionNode seriesNode, Series series) {
			return ViewModelSource.Create(() => new ChartSeriesNode(seriesNode, series));
		}
		protected ChartSeriesNode(ChartSeriesCollectionNode seriesNode, Series series) : base(seriesNode, series) { }
		#region IVisibilityProvider
		public override bool CanChangeVisibility { get { return true; } }
		public override bool Visible { get { return Component.Visible; } }
		#endregion
		public override string Header {
			get {
				string invisibleText = "";
				// Parent.Parent is cast to ChartNode, so the node must sit under a series
				// collection inside a chart node. Until that chain and the view exist, the marker
				// stays empty.
				if (Parent != null && Parent.Parent != null && Component != null && Component.View != null) {
					XRChart chart = ((ChartNode)Parent.Parent).Component;
					if (chart.Diagram != null) {
						Type chartType = chart.Diagram.GetType();
						if (Component.View.DiagramType != chartType)
							invisibleText = ChartLocalizer.GetString(ChartStringId.RD_XtraChartsSeriesInvisibleText);
					}
				}
				if (Component == null) return base.Header;
				return Component.Name + " " + invisibleText;
			}
		}
		internal override ChartElementNodeData Data { get { return ChartElementNodeData.DataSource; } }
		protected override void InitializeChildren() {
			if (Component.Label != null)
				AddChild(SeriesLabelNode.Create(this));
			AddChild(SeriesPointsNode.Create(this));
			if (Component.View is XYDiagram2DSeriesViewBase)
				AddChild(SeriesIndicatorCollectionNode.Create(this));
			if (Component.View is SimpleDiagramSeriesViewBase)
				AddChild(SeriesTitleCollectionNode.Create(this));
		}
		protected internal override void BeforeRemove(System.Collections.Generic.IList<IMultiModel> editorModel) {
			base.BeforeRemove(editorModel);
			// This applies only when this series is the one visible series left. The loop walks
			// backward so that RemoveAt leaves unvisited indexes intact, and the break removes
			// only the last diagram-backed model.
			if (ChartDiagramItem.XRObject.Series.Count(x => x.Visible) == 1 && Component.Visible) {
				for (int i = editorModel.Count - 1;i >= 0;i--) {
					IMultiModel model = editorModel[i];
					if (model.GetUnderlyingItem().XRObject is XtraChartsDiagram) {
						editorModel.RemoveAt(i);
						break;
					}
				}
			}
		}
		protected override void ChangeVisibilityCore() {
			// Writes the inverse of the current Visible value for the selection, wrapped in
			// DoWithRestoreSelection.
			DoWithRestoreSelection(() => ChartDiagramItem.GetDiagram().SelectionModel.SetPropertyValueCore<Series, bool>(x => x.Visible, !Visible));
		}
		internal override ChartElementNodeBase FindNodeToAdd(object component) {
			if (component is Indicator)
				return Children.First(x => x is SeriesIndicatorCollectionNode);
			if (component is SeriesTitle)
				return Children.First(x => x is SeriesTitleCollectionNode);
			return base.FindNodeToAdd(component);
		}
		internal override ChartElementNodeBase CreateNode(object component) {
			if (component is SeriesLabelBase)
				return SeriesLabelNode.Create(this);
			return base.CreateNode(component);
		}
	}
}
