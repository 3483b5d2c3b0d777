/*
 * Builds chart designer tree nodes for a chart's annotations, its auto-created series template and
 * its default legend. Each node comes from a static Create factory routed through
 * ViewModelSource.Create and takes its parent node, from which it reads the chart component it
 * wraps. Visibility toggles do not set the wrapped component directly; they write the property
 * through the diagram's selection model inside DoWithRestoreSelection.
 */
using System;
using System.Linq;
using System.Windows.Media;
using DevExpress.Diagram.Core;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.PropertyGrid;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraCharts;
using DevExpress.XtraReports.UI;


namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	[POCOViewModel]
	public class ChartAnnotationCollectionNode : ChartCollectionNode<Annotation> {
		public static ChartAnnotationCollectionNode Create(ChartNode parent) {
			return ViewModelSource.Create(() => new ChartAnnotationCollectionNode(parent));
		}
		protected ChartAnnotationCollectionNode(ChartNode parent)
			: base(parent, parent.Component.AnnotationRepository) {
		}
		public override string Header {
			get { return String.Format("{0} ({1})", ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_Tree_AnnotationCollection), Children.Count); }
		}
		public override ImageSource Icon {
			get { return ReportDesignerImageLoader.GetImageSource("ChartDesigner/AnnotationCollection"); }
		}
		/// <summary>
		/// Opts out of the default add action that the base offers.
		/// </summary>
		public override bool UseDefaultAddAction { get { return false; } }
		protected override Annotation CreateCollectionItem() {
			// New annotations are always TextAnnotation instances.
			return new TextAnnotation();
		}
		protected override ChartElementNodeBase CreateNode(Annotation component) {
			return ChartAnnotationNode.Create(this, component);
		}
		protected override object GetEditableCollectionCore() {
			// Reads the Annotations collection of the selected XRChart through the selection
			// model, so edits go to the selected chart's collection.
			return XRDiagram.SelectionModel.GetPropertyValueCore<XRChart, AnnotationCollection>(x => x.Annotations);
		}
	}
	[POCOViewModel]
	public class ChartAnnotationNode : ChartCollectionItemNamedNode<Annotation> {
		public static ChartAnnotationNode Create(ChartAnnotationCollectionNode annotationsNode, Annotation annotation) {
			return ViewModelSource.Create(() => new ChartAnnotationNode(annotationsNode, annotation));
		}
		protected ChartAnnotationNode(ChartAnnotationCollectionNode annotationsNode, Annotation annotation)
			: base(annotationsNode, annotation) {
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
			DoWithRestoreSelection(() => {
				SelectionModel<IDiagramItem> selection = ChartDiagramItem.GetDiagram().SelectionModel;
				// Writes the negation of the current value, so a visible annotation becomes hidden
				// and a hidden one becomes visible.
				selection.SetPropertyValueCore<Annotation, bool>(x => x.Visible, !Visible);
			});
		}
	}
	[POCOViewModel]
	public class ChartAutoCreatedSeriesNode : ChartElementNodeBase {
		public static ChartAutoCreatedSeriesNode Create(ChartSeriesCollectionNode seriesNode) {
			return ViewModelSource.Create(() => new ChartAutoCreatedSeriesNode(seriesNode));
		}
		protected ChartAutoCreatedSeriesNode(ChartSeriesCollectionNode seriesNode)
			: base(seriesNode, ((XRChart)seriesNode.Parent.Component).SeriesTemplate) {
		}
		public override string Header {
			get { return ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_Tree_AutoCreatedSeries); }
		}
		public new SeriesBase Component {
			get { return (SeriesBase)base.Component; }
		}
		protected override void InitializeChildren() {
			// Children depend on the template: a label node only when a label exists, an indicator
			// collection only for 2D XY series views, and a title collection only for simple
			// diagram views.
			if(Component.Label != null)
				AddChild(SeriesLabelNode.Create(this));
			if(Component.View is XYDiagram2DSeriesViewBase)
				AddChild(SeriesIndicatorCollectionNode.Create(this));
			if(Component.View is SimpleDiagramSeriesViewBase)
				AddChild(SeriesTitleCollectionNode.Create(this));
		}
		internal override ChartElementNodeBase FindNodeToAdd(object component) {
			// Routes new indicators and series titles to the matching collection child; First
			// throws if InitializeChildren did not add that child for the current view.
			if(component is Indicator)
				return Children.First(x => x is SeriesIndicatorCollectionNode);
			if(component is SeriesTitle)
				return Children.First(x => x is SeriesTitleCollectionNode);
			return base.FindNodeToAdd(component);
		}
		internal override ChartElementNodeBase CreateNode(object component) {
			if(component is SeriesLabelBase)
				return SeriesLabelNode.Create(this);
			return base.CreateNode(component);
		}
	}
	[POCOViewModel]
	public class ChartDefaultLegendNode : ChartElementNamedNode {
		public static ChartDefaultLegendNode Create(ChartNode parent) {
			return ViewModelSource.Create(() => new ChartDefaultLegendNode(parent));
		}
		protected ChartDefaultLegendNode(ChartNode parent)
			: base(parent, parent.Component.Legend) {
		}
		public override bool CanChangeVisibility {
			get { return true; }
		}
		public override ImageSource Icon {
			get { return ReportDesignerImageLoader.GetImageSource("ChartDesigner/Legend"); }
		}
		public new Legend Component {
			get { return (Legend)base.Component; }
		}
		public override bool Visible {
			// Default counts as shown, so only an explicit False hides the legend.
			get { return Component.Visibility == DevExpress.Utils.DefaultBoolean.True || Component.Visibility == DevExpress.Utils.DefaultBoolean.Default; }
		}
		public override string Header {
			get { return ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_Tree_Legend); }
		}
		protected override void ChangeVisibilityCore() {
			DoWithRestoreSelection(() => {
				SelectionModel<IDiagramItem> selection = ChartDiagramItem.GetDiagram().SelectionModel;
				// Flips visibility using explicit values: a Default or True legend is set to False
				// and a False one to True, so Default is never written back.
				selection.SetPropertyValueCore<Legend, DevExpress.Utils.DefaultBoolean>(x => x.Visibility, Visible ? DevExpress.Utils.DefaultBoolean.False : DevExpress.Utils.DefaultBoolean.True);
			});
		}
	}
}
