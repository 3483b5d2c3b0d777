// Plain stand-in for the framework's chart engine types (DevExpress.XtraCharts.Native), written from the library's calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml.Linq;
using System.Linq;

namespace DevExpress.XtraCharts.Native {
	public interface IOwnedElement { IOwnedElement Owner { get; } IChartContainer ChartContainer { get; } }
	public interface IChartContainer { Chart Chart { get; } }
	public interface INativeGraphics { }
	public interface IHitTest { }
	public interface INamedElement { string Name { get; set; } string NamePrefix { get; } }
	public interface IPalette { void AddDefaultColorIfEmpty(); void SetName(string name); void SetDisplayName(string name); }
	public interface IPaletteRepository { int PredefinedCount { get; } }
	public interface IViewArgumentValueOptions { int PointDimension { get; } }
	public interface IAnnotationDragElement { }
	public interface IChartInteractionProvider { event HotTrackEventHandler ObjectHotTracked; event HotTrackEventHandler ObjectSelected; }
	public enum SeriesViewImageType { Small, Large }
	public enum AnnotationType { Text, Picture }
	public enum ZoomingKind { MouseWheel, Keyboard, ZoomIn, ZoomOut, Gesture }
	public class ChartFocusedArea { public ChartFocusedArea(object element) { Element = element; } public object Element { get; private set; } }
	public class HitTestController { public ChartFocusedArea FindSpecificCursorArea(Point point) { return null; } }
	public class ViewController { readonly Chart chart; public ViewController(Chart chart) { this.chart = chart; } public void Update() { chart.UpdateDiagram(); } public void OnEndLoading() { } }
	public class ChartDataContainer { public PivotGridDataSourceOptions PivotGridDataSourceOptions { get; } = new PivotGridDataSourceOptions(); }
	public class Chart : ChartElement {
		readonly IChartContainer container;
		Diagram diagram;
		Legend legend;
		SeriesBase seriesTemplate;
		public Chart(IChartContainer container) {
			this.container = container;
			Series = new SeriesCollection(this);
			Legends = new LegendCollection(this);
			Titles = new ChartTitleCollection(this);
			AnnotationRepository = new AnnotationRepository(this);
			Annotations = new AnnotationCollection(this);
			PaletteRepository = new PaletteRepository();
			IndicatorsPaletteRepository = new PaletteRepository();
			legend = Own(new Legend());
			seriesTemplate = Own(new SeriesBase());
			ViewController = new ViewController(this);
		}
		public IChartContainer Container { get { return container; } }
		public SeriesCollection Series { get; private set; }
		public SeriesBase SeriesTemplate { get { return seriesTemplate; } }
		public Diagram Diagram { get { return diagram; } set { diagram = Own(value); } }
		public Legend Legend { get { return legend; } }
		public LegendCollection Legends { get; private set; }
		public ChartTitleCollection Titles { get; private set; }
		public AnnotationRepository AnnotationRepository { get; private set; }
		public AnnotationCollection Annotations { get; private set; }
		public PaletteRepository PaletteRepository { get; private set; }
		public PaletteRepository IndicatorsPaletteRepository { get; private set; }
		public string PaletteName { get; set; }
		public string IndicatorsPaletteName { get; set; }
		public Color BackColor { get; set; }
		public RectangleIndents Padding { get; } = new RectangleIndents();
		public RectangularBorder Border { get; } = new RectangularBorder();
		public ChartOptionsPrint OptionsPrint { get; } = new ChartOptionsPrint();
		public BackgroundImage BackImage { get; } = new BackgroundImage();
		public RectangleFillStyle FillStyle { get; } = new RectangleFillStyle();
		public EmptyChartText EmptyChartText { get; } = new EmptyChartText();
		public SmallChartText SmallChartText { get; } = new SmallChartText();
		public SeriesNameTemplate SeriesNameTemplate { get; } = new SeriesNameTemplate();
		public SortingMode SeriesSorting { get; set; }
		public string SeriesDataMember { get; set; } = string.Empty;
		int initCount;
		public void BeginInit() { initCount++; }
		public void EndInit() { if(initCount > 0) initCount--; UpdateDiagram(); }
		internal void UpdateDiagram() {
			if(initCount > 0) return;
			Series first = Series.Cast<Series>().FirstOrDefault(x => x.View != null && x.Visible);
			if(first == null) Diagram = null;
			else if(diagram == null || diagram.GetType() != first.View.DiagramType) Diagram = (Diagram)Activator.CreateInstance(first.View.DiagramType);
		}
		public object DataSource { get; set; }
		public string DataMember { get; set; }
		public ChartDataContainer DataContainer { get; } = new ChartDataContainer();
		public ViewController ViewController { get; private set; }
		public HitTestController HitTestController { get; } = new HitTestController();
		public bool AnimationInProgress { get; private set; }
		IHitTest hotElement, selectedElement;
		public void HotHitElement(IHitTest element) { hotElement = element; }
		public void SelectHitTestable(IHitTest element) { selectedElement = element; }
		public void SelectObjectsAt(Point point) { }
		public void HighlightObjectsAt(Point point) { }
		public bool CanZoom(Point point) { return false; }
		public void Zoom(int delta, ZoomingKind zoomingKind, object focusedElement) { }
		public List<SummaryFunctionDescription> SummaryFunctions { get; } = new List<SummaryFunctionDescription>();
		public IEnumerable<SummaryFunctionDescription> GetSummaryFunctions() { return SummaryFunctions; }
		/// <summary>
		/// Copies only the settings listed below; Padding, FillStyle, BackImage, SeriesSorting,
		/// SeriesDataMember and the other members keep their own values, unlike the library, where
		/// Assign copies all settings of the source.
		/// </summary>
		public override void Assign(ChartElement obj) {
			base.Assign(obj);
			Chart chart = obj as Chart;
			if(chart == null) return;
			Border.Visibility = chart.Border.Visibility;
			Border.Color = chart.Border.Color;
			Border.Thickness = chart.Border.Thickness;
			Series.Clear();
			foreach(Series series in chart.Series) Series.Add((Series)series.Clone());
			seriesTemplate = Own((SeriesBase)chart.SeriesTemplate.Clone());
			Diagram = chart.Diagram == null ? null : (Diagram)chart.Diagram.Clone();
			legend = Own((Legend)chart.Legend.Clone());
			Legends.Clear();
			foreach(Legend item in chart.Legends) Legends.Add((Legend)item.Clone());
			Titles.Clear();
			foreach(ChartTitle title in chart.Titles) Titles.Add((ChartTitle)title.Clone());
			Annotations.Clear();
			foreach(Annotation annotation in chart.Annotations) Annotations.Add((Annotation)annotation.Clone());
			PaletteRepository.Clear();
			foreach(Palette palette in chart.PaletteRepository.Values) PaletteRepository.Add(palette.Name, palette.Clone());
			IndicatorsPaletteRepository.Clear();
			foreach(Palette palette in chart.IndicatorsPaletteRepository.Values) IndicatorsPaletteRepository.Add(palette.Name, palette.Clone());
			PaletteName = chart.PaletteName;
			IndicatorsPaletteName = chart.IndicatorsPaletteName;
			BackColor = chart.BackColor;
			DataSource = chart.DataSource;
			DataMember = chart.DataMember;
		}
	}
	public static class CommonUtils {
		public static Chart FindOwnerChart(ChartElement element) {
			IOwnedElement current = element;
			while(current != null && !(current is Chart)) current = current.Owner;
			return current as Chart;
		}
		public static IChartContainer FindChartContainer(ChartElement element) { Chart chart = FindOwnerChart(element); return chart != null ? chart.Container : null; }
		/// <summary>
		/// Copies only what the destination's Assign copies here, which for every element but Chart
		/// is just Tag.
		/// </summary>
		public static void CopySettings(ChartElement destination, ChartElement source) { if(destination != null) destination.Assign(source); }
		public static IEnumerable<SummaryFunctionDescription> GetSummaryFunctions(Chart chart) { return chart.GetSummaryFunctions(); }
		public static Dictionary<Series, DevExpress.Charts.Native.SeriesIncompatibilityInfo> GetSeriesIncompatibilityStatistics(Chart chart) {
			return chart.Series.Cast<Series>().ToDictionary(x => x, x => new DevExpress.Charts.Native.SeriesIncompatibilityInfo());
		}
	}
	public static class ChartElementExtensions {
		public static XYDiagram2D GetXYDiagram2D(this ChartElement element) { Chart chart = element as Chart ?? CommonUtils.FindOwnerChart(element); return chart != null ? chart.Diagram as XYDiagram2D : null; }
	}
	public class SummaryFunctionDescription {
		public SummaryFunctionDescription(string name, string displayName, int argumentCount) { Name = name; DisplayName = displayName; ArgumentCount = argumentCount; }
		public string Name { get; private set; }
		public string DisplayName { get; private set; }
		public int ArgumentCount { get; private set; }
	}
	public class SummaryFunctionParser {
		public SummaryFunctionParser(string summaryFunction) {
			string text = (summaryFunction ?? string.Empty).Trim();
			int open = text.IndexOf('(');
			FunctionName = open < 0 ? text : text.Substring(0, open).Trim();
			string args = open < 0 ? string.Empty : text.Substring(open + 1).TrimEnd(')');
			Arguments = args.Length == 0 ? new string[0] : args.Split(',').Select(x => x.Trim().TrimStart('[').TrimEnd(']')).ToArray();
		}
		public string FunctionName { get; private set; }
		public string[] Arguments { get; private set; }
		public void UpdateFunctionName(string functionName, IEnumerable<SummaryFunctionDescription> functions) {
			SummaryFunctionDescription description = functions.FirstOrDefault(x => x.DisplayName == functionName || x.Name == functionName);
			FunctionName = description != null ? description.Name : functionName;
			string[] arguments = new string[description != null ? description.ArgumentCount : Math.Max(1, Arguments.Length)];
			Array.Copy(Arguments, arguments, Math.Min(Arguments.Length, arguments.Length));
			Arguments = arguments;
		}
		public string GetSummaryFunction() { return string.IsNullOrEmpty(FunctionName) ? string.Empty : FunctionName + "(" + string.Join(",", Arguments) + ")"; }
	}
	public class AnchorPointSeriesPointItem { public AnchorPointSeriesPointItem(SeriesPoint point) { Point = point; } public SeriesPoint Point { get; private set; } }
	public static class SeriesIncompatibilityHelper { public static string ConstructMessage(DevExpress.Charts.Native.SeriesIncompatibilityInfo info) { return info == null ? string.Empty : string.Join(Environment.NewLine, info); } }
	public static class NameGenerator {
		public static string UniqueName(string name, IEnumerable<string> existingNames) {
			HashSet<string> names = new HashSet<string>(existingNames ?? Enumerable.Empty<string>());
			if(!names.Contains(name)) return name;
			for(int i = 1; ; i++) if(!names.Contains(name + " " + i)) return name + " " + i;
		}
	}
	public static class PaletteSerializer {
		// A file that is not a whole palette (cut short) reads as none.
		public static Palette LoadFromStream(object owner, Stream stream) {
			XElement root;
			try { root = XElement.Load(stream); } catch(System.Xml.XmlException) { return null; }
			Palette palette = new Palette((string)root.Attribute("Name") ?? string.Empty);
			foreach(XElement entry in root.Elements("Entry"))
				palette.Add(new PaletteEntry(Color.FromArgb(int.Parse((string)entry.Attribute("Color")))));
			return palette;
		}
		public static void SaveToStream(Palette palette, Stream stream) {
			XElement root = new XElement("Palette", new XAttribute("Name", palette.Name),
				palette.Cast<PaletteEntry>().Select(x => new XElement("Entry", new XAttribute("Color", x.Color.ToArgb()))));
			root.Save(stream);
		}
		public static void SetPaletteName(Palette palette, string name) { IPalette p = palette; p.SetName(name); p.SetDisplayName(name); }
	}
	// The chart's element images are missing art: a blank placeholder of the asked size.
	public static class ImageResourcesUtils {
		public static Image GetImageFromResources(SeriesViewBase view, SeriesViewImageType imageType) { return imageType == SeriesViewImageType.Large ? new Bitmap(32, 32) : new Bitmap(16, 16); }
		public static Image GetImageFromResources(object item) { return new Bitmap(16, 16); }
		public static Image GetImageFromResources(object item, bool enabled) { return new Bitmap(16, 16); }
	}
	public static class PivotGridDataSourceUtils { public static bool IsAutoBindingSettingsUsed(PivotGridDataSourceOptions options, SeriesBase series) { return options != null && options.AutoBindingSettingsEnabled && series is Series && ((Series)series).IsAutoCreated; } }
	public static class StringResourcesUtils { public static string GetStringId(object item) { return item == null ? null : item.GetType().Name; } }
	public static class SeriesDataBindingUtils {
		public static object GetDataSource(this SeriesBase series) { Series s = series as Series; if(s != null && s.DataSource != null) return s.DataSource; Chart chart = CommonUtils.FindOwnerChart(series); return chart != null ? chart.DataSource : null; }
		public static string GetDataMember(this SeriesBase series) { Chart chart = CommonUtils.FindOwnerChart(series); return chart != null ? chart.DataMember : null; }
	}
}
