// Plain stand-in for the framework's chart annotations (DevExpress.XtraCharts), written from the library's calls.
using System.Drawing;
using DevExpress.XtraCharts.Native;

namespace DevExpress.XtraCharts {
	public interface IAnnotationCollection { Annotation this[int index] { get; } void Remove(Annotation annotation); }
	public abstract class Annotation : ChartElementNamed {
		AnnotationAnchorPoint anchorPoint;
		AnnotationShapePosition shapePosition;
		protected Annotation() { AnchorPoint = new ChartAnchorPoint(); ShapePosition = new RelativePosition(); }
		protected Annotation(string name) : base(name) { AnchorPoint = new ChartAnchorPoint(); ShapePosition = new RelativePosition(); }
		public bool Visible { get; set; } = true;
		public AnnotationAnchorPoint AnchorPoint { get { return anchorPoint; } set { anchorPoint = Own(value); } }
		public AnnotationShapePosition ShapePosition { get { return shapePosition; } set { shapePosition = Own(value); } }
		public RectangularBorder Border { get; } = new RectangularBorder();
		public RectangleFillStyle FillStyle { get; } = new RectangleFillStyle();
		public RectangleIndents Padding { get; } = new RectangleIndents();
		public Shadow Shadow { get; } = new Shadow();
		public int Width { get; set; }
		public int Height { get; set; }
		public int ShapeFillet { get; set; }
		public int ZOrder { get; set; }
	}
	public class TextAnnotation : Annotation {
		public TextAnnotation() { }
		public TextAnnotation(string name) : base(name) { }
		public string Text { get; set; } = string.Empty;
		public string[] Lines { get { return (Text ?? string.Empty).Split('\n'); } set { Text = value == null ? string.Empty : string.Join("\n", value); } }
		public bool AutoSize { get; set; } = true;
		public Font Font { get; set; }
	}
	public class ImageAnnotation : Annotation {
		public ImageAnnotation() { }
		public ImageAnnotation(string name) : base(name) { }
		public ChartImage Image { get; } = new ChartImage();
	}
	/// <summary>
	/// A chart image holds no picture in this stub, unlike the library's, which carries an image
	/// and an image address.
	/// </summary>
	public class ChartImage : ChartElement { }
	/// <summary>
	/// The anchor point and shape position types carry no settings here, unlike the library's,
	/// where a pane anchor point also holds its axis coordinates, a free position its dock target
	/// and indents, and a relative position its angle and connector length.
	/// </summary>
	public abstract class AnnotationAnchorPoint : ChartElement { }
	public class ChartAnchorPoint : AnnotationAnchorPoint { }
	public class PaneAnchorPoint : AnnotationAnchorPoint { public XYDiagramPaneBase Pane { get; set; } }
	public class SeriesPointAnchorPoint : AnnotationAnchorPoint { public SeriesPoint SeriesPoint { get; set; } }
	public abstract class AnnotationShapePosition : ChartElement { }
	public class FreePosition : AnnotationShapePosition { }
	public class RelativePosition : AnnotationShapePosition { }
	public class AnnotationCollection : ChartElementNamedCollection<Annotation>, IAnnotationCollection {
		public AnnotationCollection(ChartElement owner) : base(owner, "Annotation ") { }
		void IAnnotationCollection.Remove(Annotation annotation) { Remove(annotation); }
		Annotation IAnnotationCollection.this[int index] { get { return this[index]; } }
		AnnotationRepository Repository { get { Chart chart = CommonUtils.FindOwnerChart(Owner); return chart != null ? chart.AnnotationRepository : null; } }
		protected override void OnInserted(object item) { AnnotationRepository repository = Repository; if(repository != null && !repository.Contains(item)) repository.AddFromOwner((Annotation)item); }
		protected override void OnRemoved(object item) { AnnotationRepository repository = Repository; if(repository != null) repository.RemoveFromOwner((Annotation)item); }
	}
	public class AnnotationRepository : ChartElementNamedCollection {
		bool syncing;
		public AnnotationRepository(Chart chart) : base(chart) { }
		protected override string NamePrefix { get { return "Annotation "; } }
		public Annotation this[int index] { get { return (Annotation)GetItem(index); } }
		public Annotation this[string name] { get { return (Annotation)GetElementByName(name); } }
		public int Add(Annotation annotation) { ((Chart)Owner).Annotations.Add(annotation); return IndexOf(annotation); }
		protected override bool OwnsItems { get { return false; } }
		internal void AddFromOwner(Annotation annotation) { syncing = true; try { AddCore(annotation); } finally { syncing = false; } }
		internal void RemoveFromOwner(Annotation annotation) { int index = IndexOf(annotation); if(index < 0) return; syncing = true; try { RemoveAt(index); } finally { syncing = false; } }
		protected override void OnInserted(object item) { if(!syncing) { RemoveFromOwner((Annotation)item); ((Chart)Owner).Annotations.Add((Annotation)item); } }
		protected override void OnRemoved(object item) { if(!syncing) { Annotation annotation = (Annotation)item; IAnnotationCollection owner = FindOwnerCollection(annotation); if(owner != null) owner.Remove(annotation); } }
		static IAnnotationCollection FindOwnerCollection(Annotation annotation) {
			ChartElement owner = annotation.owner;
			if(owner is Chart) return ((Chart)owner).Annotations;
			if(owner is XYDiagramPaneBase) return ((XYDiagramPaneBase)owner).Annotations;
			if(owner is SeriesPoint) return ((SeriesPoint)owner).Annotations;
			return null;
		}
	}
}
namespace DevExpress.XtraCharts.Native {
	public static class AnnotationHelper {
		public static ChartAnchorPoint CreateChartAnchorPoint(Annotation annotation, Chart chart) { return new ChartAnchorPoint(); }
		public static PaneAnchorPoint CreatePaneAnchorPoint(Annotation annotation, Chart chart) { XYDiagram2D diagram = chart != null ? chart.Diagram as XYDiagram2D : null; return new PaneAnchorPoint { Pane = diagram != null ? diagram.DefaultPane : null }; }
		public static bool IsPaneAnchorPointSupported(Annotation annotation) { Chart chart = CommonUtils.FindOwnerChart(annotation); return chart != null && chart.Diagram is XYDiagram2D; }
		public static bool IsSeriesPointAnchorPointSupported(Annotation annotation) { Chart chart = CommonUtils.FindOwnerChart(annotation); if(chart == null) return false; foreach(Series series in chart.Series) if(series.Points.Count > 0) return true; return false; }
		public static FreePosition CreateFreePosition(Annotation annotation, Chart chart) { return new FreePosition(); }
		public static RelativePosition CreateRelativePosition(Annotation annotation) { return new RelativePosition(); }
	}
}
