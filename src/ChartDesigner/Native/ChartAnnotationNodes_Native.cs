/*
 * Exposes a series' indicators as designer tree nodes. SeriesIndicatorCollectionNode wraps the
 * Indicators collection of the parent series' XY 2D view, supplies a Fibonacci retracement
 * indicator as each new item and wraps every indicator in a SeriesIndicatorNode. New items are
 * named by the collection's own GenerateName, seeded with the indicator's name plus a trailing
 * space. Values are read and written through the diagram's SelectionModel rather than on the chart
 * objects directly, so they act on whatever items are selected at that moment.
 */
using System;
using System.Linq;
using System.Text;

using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using XtraCharts = DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	using DevExpress.Mvvm.DataAnnotations;
	[POCOViewModel]
	public class SeriesIndicatorCollectionNode : ChartCollectionNode<XtraCharts.Indicator> {
		public static SeriesIndicatorCollectionNode Create(ChartElementNodeBase parent) {
			return ViewModelSource.Create(() => new SeriesIndicatorCollectionNode(parent));
		}

		/// <summary>
		/// Throws InvalidCastException unless the parent component is a SeriesBase whose View
		/// derives from XYDiagram2DSeriesViewBase.
		/// </summary>
		protected SeriesIndicatorCollectionNode(ChartElementNodeBase parent)
			: base(parent, ((XtraCharts.XYDiagram2DSeriesViewBase)((XtraCharts.SeriesBase)parent.Component).View).Indicators)
		{ }

		public override string Header {
			get { return String.Format("{0} ({1})", ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_Tree_IndicatorCollection), Children.Count); }
		}
		public override bool UseDefaultAddAction { get { return false; } }

		/// <summary>
		/// Ignores its argument and returns the diagram item for the parent series' view.
		/// </summary>
		internal override DiagramItem GetDiagramItem(object chartComponent = null) {
			return ChartDiagramItem.ItemFactory(((XtraCharts.SeriesBase)Parent.Component).View);
		}

		protected override void GenerateName(XtraCharts.Indicator item) {
			item.Name = ((XtraCharts.IndicatorCollection)Component).GenerateName(item.IndicatorName + " ");
		}

		protected override XtraCharts.Indicator CreateCollectionItem() {
			XtraCharts.FibonacciIndicator indicator = new XtraCharts.FibonacciIndicator(XtraCharts.FibonacciIndicatorKind.FibonacciRetracement);
			return indicator;
		}
		protected override ChartElementNodeBase CreateNode(XtraCharts.Indicator component) {
			return SeriesIndicatorNode.Create(this, component);
		}
		protected override object GetEditableCollectionCore() {
			return XRDiagram.SelectionModel.GetPropertyValueCore((XtraCharts.XYDiagram2DSeriesViewBase x) => x.Indicators);
		}
	}

	[POCOViewModel]
	public class SeriesIndicatorNode : ChartCollectionItemNamedNode<XtraCharts.Indicator> {
		public static SeriesIndicatorNode Create(SeriesIndicatorCollectionNode collectionNode, XtraCharts.Indicator indicator) {
			return ViewModelSource.Create(() => new SeriesIndicatorNode(collectionNode, indicator));
		}

		protected SeriesIndicatorNode(SeriesIndicatorCollectionNode collectionNode, XtraCharts.Indicator indicator)
			: base(collectionNode, indicator)
		{ }

		public override bool CanChangeVisibility { get { return true; } }
		public override bool Visible { get { return Component.Visible; } }
		protected override void ChangeVisibilityCore() {
			DoWithRestoreSelection(() => {
				var selection = ChartDiagramItem.GetDiagram().SelectionModel;
				// Writes the negation of the current Visible value, so each call flips the
				// indicator between shown and hidden.
				selection.SetPropertyValueCore((XtraCharts.Indicator x) => x.Visible, !Visible);
			});
		}
	}
}
