/*
 * Builds the tree node that lists a chart's titles beneath the chart node, with one ChartTitleNode
 * per title. The node takes the title collection from the parent chart component and creates
 * titles with ChartTitle defaults when one is added. It reads the editable collection through the
 * designer's selection model, using the chart's Titles property.
 */
using System;
using System.Windows.Media;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using DevExpress.XtraCharts;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native.EditingManipulators;
using DevExpress.Xpf.Reports.UserDesigner;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExplorer.Extensions;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	[POCOViewModel]
	public class ChartTitleCollectionNode : ChartCollectionNode<ChartTitle> {
		public static ChartTitleCollectionNode Create(ChartNode parent) {
			return ViewModelSource.Create<ChartTitleCollectionNode>(() => new ChartTitleCollectionNode(parent));
		}
		protected ChartTitleCollectionNode(ChartNode parent)
			: base(parent, parent.Component.Titles) {
		}
		public override string Header {
			// The number in the header is the count of child nodes, not a count read from the
			// title collection.
			get { return string.Format("{0} ({1})", ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_Tree_ChartTitleCollection), Children.Count); }
		}
		public override ImageSource Icon {
			get { return ReportDesignerImageLoader.GetImageSource("ChartDesigner/TitleCollection"); }
		}
		protected override ChartTitle CreateCollectionItem() {
			return new ChartTitle();
		}
		protected override ChartElementNodeBase CreateNode(ChartTitle component) {
			return ChartTitleNode.Create(this, component);
		}
		/// <summary>
		/// The collection comes from the Titles property of the XRChart in the current selection,
		/// so the result depends on what the designer has selected.
		/// </summary>
		protected override object GetEditableCollectionCore() {
			return XRDiagram.SelectionModel.GetPropertyValueCore<XRChart, ChartTitleCollection>(x => x.Titles);
		}
	}
}
