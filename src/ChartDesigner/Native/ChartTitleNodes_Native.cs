/*
 * Provides tree nodes for the titles of a series whose view derives from
 * SimpleDiagramSeriesViewBase. The collection node reads the Titles collection through the
 * selection model. To do that it briefly selects the series' view, reads the collection, and then
 * puts the earlier primary selection back. Each title gets a SeriesTitleNode that treats Default
 * visibility as visible and toggles it to explicit values.
 */
using System;
using System.Linq;
using System.Text;

using DevExpress.Diagram.Core;
using DevExpress.Mvvm.POCO;
using DevExpress.Utils;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using XtraCharts = DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	using DevExpress.Mvvm.DataAnnotations;
	[POCOViewModel]
	public class SeriesTitleCollectionNode : ChartCollectionNode<XtraCharts.SeriesTitle> {
		public static SeriesTitleCollectionNode Create(ChartElementNodeBase parent) {
			return ViewModelSource.Create(() => new SeriesTitleCollectionNode(parent));
		}

		/// <summary>
		/// Throws InvalidCastException unless the parent component is a SeriesBase with a
		/// SimpleDiagramSeriesViewBase view.
		/// </summary>
		protected SeriesTitleCollectionNode(ChartElementNodeBase parent)
			: base(parent, ((XtraCharts.SimpleDiagramSeriesViewBase)((XtraCharts.SeriesBase)parent.Component).View).Titles)
		{ }

		public override string Header {
			get { return String.Format("{0} ({1})", ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_Tree_SeriesTitleCollection), Children.Count); }
		}
		public override object GetEditableCollection() {
			// Only the primary selection is saved, so any other selected items are not reselected
			// afterward.
			var currentItem = XRDiagram.PrimarySelection;
			var series = (XtraCharts.SeriesBase)Parent.Component;
			DiagramItem item = ChartDiagramItem.ItemFactory(series.View);
			XRDiagram.SelectItem(item, DevExpress.Diagram.Core.ModifySelectionMode.ReplaceSelection);
			// Runs while the view is the selection, so the Titles lookup in
			// GetEditableCollectionCore resolves against this series' view.
			object collection = GetEditableCollectionCore();
			XRDiagram.SelectItem(currentItem, DevExpress.Diagram.Core.ModifySelectionMode.ReplaceSelection);
			return collection;
		}

		protected override XtraCharts.SeriesTitle CreateCollectionItem() {
			XtraCharts.SeriesTitle title = new XtraCharts.SeriesTitle();
			return title;
		}

		protected override ChartElementNodeBase CreateNode(XtraCharts.SeriesTitle component) {
			return SeriesTitleNode.Create(this, component);
		}

		protected override object GetEditableCollectionCore() {
			return XRDiagram.SelectionModel.GetPropertyValueCore((XtraCharts.SimpleDiagramSeriesViewBase x) => x.Titles);
		}
	}

	[POCOViewModel]
	public class SeriesTitleNode : ChartCollectionItemNode<XtraCharts.SeriesTitle> {
		public static SeriesTitleNode Create(SeriesTitleCollectionNode collectionNode, XtraCharts.SeriesTitle seriesTitle) {
			return ViewModelSource.Create(() => new SeriesTitleNode(collectionNode, seriesTitle));
		}

		protected SeriesTitleNode(SeriesTitleCollectionNode collectionNode, XtraCharts.SeriesTitle seriesTitle)
			: base(collectionNode, seriesTitle)
		{ }

		public override string Header { get { return ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_Tree_SeriesTitle); } }
		public override bool CanChangeVisibility { get { return true; } }
		/// <summary>
		/// Default counts as visible, so only an explicit False hides the title.
		/// </summary>
		public override bool Visible { get { return Component.Visibility == DefaultBoolean.Default || Component.Visibility == DefaultBoolean.True; } }
		protected override void ChangeVisibilityCore() {
			DoWithRestoreSelection(() => {
				var selection = ChartDiagramItem.GetDiagram().SelectionModel;
				// Trace: a title at Default reads as visible and is written as False, and the next
				// call writes True. Default is never written back.
				selection.SetPropertyValueCore((XtraCharts.SeriesTitle x) => x.Visibility, Visible ? DefaultBoolean.False : DefaultBoolean.True);
			});
		}
	}
}
