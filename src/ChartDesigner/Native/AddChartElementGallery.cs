/*
 * Provides the designer's "add chart element" gallery: a one-column list of commands in three
 * groups (chart, series and axis elements) that add new elements under the bound ChartNode or
 * under the currently selected node. Commands that need user input (series, annotation, indicator)
 * show a dialog through a service created from a DataTemplate property and pass a typed command as
 * its view model, which performs the actual insertion when run with the chosen value. All other
 * commands insert directly into a child collection node found by type. Can-execute predicates
 * decide availability from the chart's diagram type or the selected node's kind.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	public class AddChartElementGallery : Gallery {
		public static readonly DependencyProperty ChartNodeProperty;
		public static readonly DependencyProperty SelectedNodeProperty;
		public static readonly DependencyProperty AddSeriesControlDialogServiceTemplateProperty;
		/// <summary>
		/// Each accessor is produced by RegisterServiceTemplateProperty in the static constructor
		/// alongside its template property, and is invoked only through the matching DoWith...
		/// method with this gallery and an action on IDialogService.
		/// </summary>
		static readonly Action<AddChartElementGallery, Action<IDialogService>> addSeriesControlDialogServiceAccessor;
		public static readonly DependencyProperty AddAnnotationControlDialogServiceTemplateProperty;
		static readonly Action<AddChartElementGallery, Action<IDialogService>> addAnnotationControlDialogServiceAccessor;
		public static readonly DependencyProperty AddIndicatorControlDialogServiceTemplateProperty;
		static readonly Action<AddChartElementGallery, Action<IDialogService>> addIndicatorControlDialogServiceAccessor;
		static AddChartElementGallery() {
			DependencyPropertyRegistrator<AddChartElementGallery>.New()
				.Register(d => d.ChartNode, out ChartNodeProperty, (ChartNode)null)
				.Register(d => d.SelectedNode, out SelectedNodeProperty, (ChartElementNodeBase)null)
				.RegisterServiceTemplateProperty(d => d.AddSeriesControlDialogServiceTemplate, out AddSeriesControlDialogServiceTemplateProperty, out addSeriesControlDialogServiceAccessor)
				.RegisterServiceTemplateProperty(d => d.AddAnnotationControlDialogServiceTemplate, out AddAnnotationControlDialogServiceTemplateProperty, out addAnnotationControlDialogServiceAccessor)
				.RegisterServiceTemplateProperty(d => d.AddIndicatorControlDialogServiceTemplate, out AddIndicatorControlDialogServiceTemplateProperty, out addIndicatorControlDialogServiceAccessor)
				.OverrideDefaultStyleKey();
		}
		/// <summary>
		/// The gallery is filled here, before ChartNode or SelectedNode are set; the commands read
		/// those properties only when they run or are queried, so they see later bindings.
		/// </summary>
		public AddChartElementGallery() {
			ColCount = 1;
			AllowFilter = false;
			ItemAutoWidth = true;
			ItemContentHorizontalAlignment = HorizontalAlignment.Left;
			FillGallery();
		}
		#region properties
		public ChartNode ChartNode {
			get { return (ChartNode)GetValue(ChartNodeProperty); }
			set { SetValue(ChartNodeProperty, value); }
		}
		public ChartElementNodeBase SelectedNode {
			get { return (ChartElementNodeBase)GetValue(SelectedNodeProperty); }
			set { SetValue(SelectedNodeProperty, value); }
		}
		protected void DoWithAddSeriesControlDialogService(Action<IDialogService> action) {
			addSeriesControlDialogServiceAccessor(this, action);
		}
		public DataTemplate AddSeriesControlDialogServiceTemplate {
			get { return (DataTemplate)GetValue(AddSeriesControlDialogServiceTemplateProperty); }
			set { SetValue(AddSeriesControlDialogServiceTemplateProperty, value); }
		}
		protected void DoWithAddAnnotationControlDialogService(Action<IDialogService> action) {
			addAnnotationControlDialogServiceAccessor(this, action);
		}
		public DataTemplate AddAnnotationControlDialogServiceTemplate {
			get { return (DataTemplate)GetValue(AddAnnotationControlDialogServiceTemplateProperty); }
			set { SetValue(AddAnnotationControlDialogServiceTemplateProperty, value); }
		}
		protected void DoWithAddIndicatorControlDialogService(Action<IDialogService> action) {
			addIndicatorControlDialogServiceAccessor(this, action);
		}
		public DataTemplate AddIndicatorControlDialogServiceTemplate {
			get { return (DataTemplate)GetValue(AddIndicatorControlDialogServiceTemplateProperty); }
			set { SetValue(AddIndicatorControlDialogServiceTemplateProperty, value); }
		}
		#endregion
		/// <summary>
		/// The dialog receives the command as its view model; when the dialog runs it with a
		/// ViewType, AddSeriesCore performs the insertion.
		/// </summary>
		void AddSeries() {
			DoWithAddSeriesControlDialogService(dialog => {
				dialog.ShowDialog(null, null, DelegateCommandFactory.Create<ViewType>(AddSeriesCore));
			});
		}
		/// <summary>
		/// First throws if the chart node has no series collection child, and this command has no
		/// can-execute predicate, so ChartNode must already be set. The new series gets an empty
		/// name and the chosen view type.
		/// </summary>
		void AddSeriesCore(ViewType viewType) {
			ChartElementNodeBase collection = ChartNode.Children.First(x => x is ChartSeriesCollectionNode);
			collection.Add(new Series(String.Empty, viewType));
		}
		/// <summary>
		/// Null is passed instead of a built element, unlike AddSeriesCore and AddAnnotationCore,
		/// which hand over the object they created.
		/// </summary>
		void AddLegend() {
			ChartElementNodeBase collection = ChartNode.Children.First(x => x is ChartLegendCollectionNode);
			collection.Add(null);
		}
		void AddPane() {
			// Two lookups in sequence: the diagram node under the chart, then the pane collection
			// under it; either First throws if the node is missing.
			ChartElementNodeBase collection = (ChartNode.Children.First(x => x is ChartDiagramNode).Children.First(x => x is DiagramPaneCollectionNode));
			collection.Add(null);
		}
		/// <summary>
		/// The null check keeps the predicate from failing before a chart is bound; panes are
		/// offered only for an XYDiagram2D diagram.
		/// </summary>
		bool CanAddPane() {
			return ChartNode != null && ChartNode.Component.Diagram is XYDiagram2D;
		}
		void AddSecondaryAxisX() {
			// Either generic instantiation is accepted so the same command finds the X secondary
			// axis collection of both XY and SwiftPlot diagrams.
			ChartElementNodeBase collection = (ChartNode.Children.First(x => x is ChartDiagramNode).Children.First(x => x is DiagramSecondaryAxesXCollectionNode<SecondaryAxisX> || x is DiagramSecondaryAxesXCollectionNode<SwiftPlotDiagramSecondaryAxisX>));
			collection.Add(null);
		}
		/// <summary>
		/// Matches the two diagram kinds whose collections AddSecondaryAxisX looks for.
		/// </summary>
		bool CanAddSecondaryAxisX() {
			return ChartNode != null && (ChartNode.Component.Diagram is XYDiagram || ChartNode.Component.Diagram is SwiftPlotDiagram);
		}
		void AddSecondaryAxisY() {
			ChartElementNodeBase collection = (ChartNode.Children.First(x => x is ChartDiagramNode).Children.First(x => x is DiagramSecondaryAxesYCollectionNode<SecondaryAxisY> || x is DiagramSecondaryAxesYCollectionNode<SwiftPlotDiagramSecondaryAxisY>));
			collection.Add(null);
		}
		/// <summary>
		/// Same rule as for the X axis, keeping the Y command in step with its lookup.
		/// </summary>
		bool CanAddSecondaryAxisY() {
			return ChartNode != null && (ChartNode.Component.Diagram is XYDiagram || ChartNode.Component.Diagram is SwiftPlotDiagram);
		}
		void AddChartTitle() {
			ChartElementNodeBase collection = ChartNode.Children.First(x => x is ChartTitleCollectionNode);
			collection.Add(null);
		}
		void AddAnnotation() {
			DoWithAddAnnotationControlDialogService(dialog => {
				dialog.ShowDialog(null, null, DelegateCommandFactory.Create<Annotation>(AddAnnotationCore));
			});
		}
		/// <summary>
		/// The annotation built by the dialog, for example a TextAnnotation from
		/// AddAnnotationControl, is added to the chart's annotation collection.
		/// </summary>
		void AddAnnotationCore(Annotation annotation) {
			ChartElementNodeBase collection = ChartNode.Children.First(x => x is ChartAnnotationCollectionNode);
			collection.Add(annotation);
		}
		void AddIndicator() {
			DoWithAddIndicatorControlDialogService(dialog => {
				dialog.ShowDialog(null, null, DelegateCommandFactory.Create<Indicator>(AddIndicatorCore));
			});
		}
		/// <summary>
		/// The is test short-circuits, so the Series cast runs only for a series node; the item is
		/// enabled only when that series' view derives from XYDiagram2DSeriesViewBase.
		/// </summary>
		bool CanAddIndicator() {
			return SelectedNode is ChartSeriesNode && ((Series)SelectedNode.Component).View is XYDiagram2DSeriesViewBase;
		}
		/// <summary>
		/// The indicator goes under the node that is selected when the dialog runs the command, not
		/// under the chart node.
		/// </summary>
		void AddIndicatorCore(Indicator indicator) {
			ChartElementNodeBase collection = SelectedNode.Children.First(x => x is SeriesIndicatorCollectionNode);
			collection.Add(indicator);
		}
		/// <summary>
		/// A series title collection is looked up under the selected series node, not under the
		/// chart's own title collection used by AddChartTitle.
		/// </summary>
		void AddTitle() {
			ChartElementNodeBase titles = SelectedNode.Children.First(x => x is SeriesTitleCollectionNode);
			titles.Add(null);
		}
		/// <summary>
		/// Enabled only for a selected series whose view derives from SimpleDiagramSeriesViewBase.
		/// </summary>
		bool CanAddTitle() {
			return SelectedNode is ChartSeriesNode && ((Series)SelectedNode.Component).View is SimpleDiagramSeriesViewBase;
		}
		void AddConstantLine() {
			ChartElementNodeBase collection = SelectedNode.Children.First(x => x is AxisConstantLineCollectionNode);
			collection.Add(null);
		}
		/// <summary>
		/// Constant lines and strips are offered for any node derived from DiagramAxisNodeBase.
		/// </summary>
		bool CanAddConstantLine() {
			return SelectedNode is DiagramAxisNodeBase;
		}
		void AddStrip() {
			ChartElementNodeBase collection = SelectedNode.Children.First(x => x is AxisStripCollectionNode);
			collection.Add(null);
		}
		bool CanAddStrip() {
			return SelectedNode is DiagramAxisNodeBase;
		}
		void AddScaleBreak() {
			ChartElementNodeBase collection = SelectedNode.Children.First(x => x is AxisScaleBreakCollectionNode);
			collection.Add(null);
		}
		/// <summary>
		/// Scale breaks additionally need the axis node's Component to be an Axis, so axis nodes
		/// wrapping other component types leave this item disabled.
		/// </summary>
		bool CanAddScaleBreak() {
			return SelectedNode is DiagramAxisNodeBase && SelectedNode.Component is Axis;
		}
		/// <summary>
		/// Items created without a predicate are always enabled, so their actions rely on ChartNode
		/// being set when they are clicked.
		/// </summary>
		void FillGallery() {
			GalleryItemGroup chart = new GalleryItemGroup {
				Caption = ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_ChartElements_Caption),
				Items =
				{
					new GalleryItem { Caption = ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_ChartElements_AddSeries_Caption), Command = DelegateCommandFactory.Create(AddSeries) },
					new GalleryItem { Caption = ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_ChartElements_AddLegend_Caption), Command = DelegateCommandFactory.Create(AddLegend) },
					new GalleryItem { Caption = ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_ChartElements_AddPane_Caption), Command = DelegateCommandFactory.Create(AddPane, CanAddPane) },
					new GalleryItem { Caption = ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_ChartElements_AddAxisX_Caption), Command = DelegateCommandFactory.Create(AddSecondaryAxisX, CanAddSecondaryAxisX) },
					new GalleryItem { Caption = ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_ChartElements_AddAxisY_Caption), Command = DelegateCommandFactory.Create(AddSecondaryAxisY, CanAddSecondaryAxisY) },
					new GalleryItem { Caption = ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_ChartElements_AddChartTitle_Caption), Command = DelegateCommandFactory.Create(AddChartTitle) },
					new GalleryItem { Caption = ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_ChartElements_AddAnnotation_Caption), Command = DelegateCommandFactory.Create(AddAnnotation) }
				}
			};
			GalleryItemGroup series = new GalleryItemGroup {
				Caption = ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_SeriesElements_Caption),
				Items =
				{
					new GalleryItem { Caption = ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_SeriesElements_AddIndicator_Caption), Command = DelegateCommandFactory.Create(AddIndicator, CanAddIndicator) },
					new GalleryItem { Caption = ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_SeriesElements_AddSeriesTitle_Caption), Command = DelegateCommandFactory.Create(AddTitle, CanAddTitle) } 
				}
			};
			GalleryItemGroup axis = new GalleryItemGroup {
				Caption = ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_AxisElements_Caption),
				Items =
				{
					new GalleryItem { Caption = ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_AxisElements_AddConstantLine_Caption), Command = DelegateCommandFactory.Create(AddConstantLine, CanAddConstantLine) },
					new GalleryItem { Caption = ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_AxisElements_AddStrip_Caption), Command = DelegateCommandFactory.Create(AddStrip, CanAddStrip) },
					new GalleryItem { Caption = ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_AxisElements_AddScaleBreak_Caption), Command = DelegateCommandFactory.Create(AddScaleBreak, CanAddScaleBreak) }
				}
			};
			// The order of these calls sets the display order: chart, then series, then axis
			// elements.
			Groups.Add(chart);
			Groups.Add(series);
			Groups.Add(axis);
		}
	}
}
