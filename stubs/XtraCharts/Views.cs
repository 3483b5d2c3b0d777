// Plain stand-in for the framework's series views (DevExpress.XtraCharts), written from the library's calls.
using System;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraCharts.Native;

namespace DevExpress.XtraCharts {
	public enum ViewType {
		Bar, StackedBar, FullStackedBar, SideBySideStackedBar, SideBySideFullStackedBar, Bar3D, StackedBar3D, FullStackedBar3D, SideBySideStackedBar3D, SideBySideFullStackedBar3D, ManhattanBar,
		Point, Bubble, Line, StackedLine, FullStackedLine, StepLine, Spline, ScatterLine, SwiftPlot, Line3D, StackedLine3D, FullStackedLine3D, StepLine3D, Spline3D,
		Area, StackedArea, FullStackedArea, StepArea, StackedStepArea, FullStackedStepArea, SplineArea, StackedSplineArea, FullStackedSplineArea,
		Area3D, StackedArea3D, FullStackedArea3D, StepArea3D, SplineArea3D, StackedSplineArea3D, FullStackedSplineArea3D,
		RangeBar, SideBySideRangeBar, RangeArea, RangeArea3D, Pie, Doughnut, NestedDoughnut, Pie3D, Doughnut3D, Funnel, Funnel3D,
		RadarPoint, RadarLine, ScatterRadarLine, RadarArea, RadarRangeArea, PolarPoint, PolarLine, ScatterPolarLine, PolarArea, PolarRangeArea, Stock, CandleStick, Gantt, SideBySideGantt
	}
	/// <summary>
	/// Each view here only stores settings and draws nothing, whereas the library's series views
	/// render the series on the chart.
	/// </summary>
	public abstract class SeriesViewBase : ChartElement, IViewArgumentValueOptions {
		public Color Color { get; set; }
		public abstract Type DiagramType { get; }
		protected virtual int PointDimension { get { return 1; } }
		int IViewArgumentValueOptions.PointDimension { get { return PointDimension; } }
		public int ValuesCount { get { return PointDimension; } }
		public string GetValueCaption(int index) { return PointDimension == 1 ? "Value" : "Value " + (index + 1); }
		protected internal virtual SeriesLabelBase CreateSeriesLabel() { return new SeriesLabelBase(); }
	}
	public abstract class XYDiagramSeriesViewBase : SeriesViewBase {
		public Axis2D AxisX { get; set; }
		public Axis2D AxisY { get; set; }
		public XYDiagramPaneBase Pane { get; set; }
		public Shadow Shadow { get; } = new Shadow();
		public override Type DiagramType { get { return typeof(XYDiagram); } }
	}
	public abstract class XYDiagram2DSeriesViewBase : XYDiagramSeriesViewBase {
		protected XYDiagram2DSeriesViewBase() { Indicators = new IndicatorCollection(this); }
		public IndicatorCollection Indicators { get; private set; }
	}
	public abstract class BarSeriesView : XYDiagram2DSeriesViewBase {
		public double BarWidth { get; set; }
		public byte Transparency { get; set; }
		public RectangleFillStyle FillStyle { get; } = new RectangleFillStyle();
		public SideBySideBarBorder Border { get; } = new SideBySideBarBorder();
		protected internal override SeriesLabelBase CreateSeriesLabel() { return new BarSeriesLabel(); }
	}
	public class SideBySideBarSeriesView : BarSeriesView { public double BarDistance { get; set; } public int BarDistanceFixed { get; set; } public bool EqualBarWidth { get; set; } }
	public class StackedBarSeriesView : BarSeriesView { }
	public class FullStackedBarSeriesView : StackedBarSeriesView { }
	public class SideBySideStackedBarSeriesView : StackedBarSeriesView { public double BarDistance { get; set; } public int BarDistanceFixed { get; set; } public bool EqualBarWidth { get; set; } }
	public class SideBySideFullStackedBarSeriesView : FullStackedBarSeriesView { public double BarDistance { get; set; } public int BarDistanceFixed { get; set; } public bool EqualBarWidth { get; set; } }
	public abstract class PointSeriesViewBase : XYDiagram2DSeriesViewBase { }
	public class PointSeriesView : PointSeriesViewBase { }
	public class BubbleSeriesView : PointSeriesViewBase { public byte Transparency { get; set; } protected override int PointDimension { get { return 2; } } }
	public class LineSeriesView : PointSeriesView { public LineStyle LineStyle { get; } = new LineStyle(); public bool EnableAntialiasing { get; set; } }
	public class StackedLineSeriesView : LineSeriesView { }
	public class FullStackedLineSeriesView : StackedLineSeriesView { }
	public class StepLineSeriesView : LineSeriesView { }
	public class SplineSeriesView : LineSeriesView { public int LineTensionPercent { get; set; } }
	public class ScatterLineSeriesView : LineSeriesView { }
	public abstract class AreaSeriesViewBase : XYDiagram2DSeriesViewBase { public byte Transparency { get; set; } public PolygonFillStyle FillStyle { get; } = new PolygonFillStyle(); public CustomBorder Border { get; } = new CustomBorder(); }
	public class AreaSeriesView : AreaSeriesViewBase { }
	public class StackedAreaSeriesView : AreaSeriesViewBase { }
	public class FullStackedAreaSeriesView : StackedAreaSeriesView { }
	public class StepAreaSeriesView : AreaSeriesView { }
	public class StackedStepAreaSeriesView : StackedAreaSeriesView { }
	public class FullStackedStepAreaSeriesView : FullStackedAreaSeriesView { }
	public class SplineAreaSeriesView : AreaSeriesView { public int LineTensionPercent { get; set; } }
	public class StackedSplineAreaSeriesView : StackedAreaSeriesView { public int LineTensionPercent { get; set; } }
	public class FullStackedSplineAreaSeriesView : FullStackedAreaSeriesView { public int LineTensionPercent { get; set; } }
	public class RangeAreaSeriesView : AreaSeriesView { public CustomBorder Border1 { get; } = new CustomBorder(); public CustomBorder Border2 { get; } = new CustomBorder(); protected override int PointDimension { get { return 2; } } }
	public class RangeBarSeriesView : BarSeriesView {
		public SimpleMarker MinValueMarker { get; } = new SimpleMarker();
		public SimpleMarker MaxValueMarker { get; } = new SimpleMarker();
		public DefaultBoolean MinValueMarkerVisibility { get; set; }
		public DefaultBoolean MaxValueMarkerVisibility { get; set; }
		protected override int PointDimension { get { return 2; } }
	}
	public class SideBySideRangeBarSeriesView : RangeBarSeriesView { public double BarDistance { get; set; } public int BarDistanceFixed { get; set; } public bool EqualBarWidth { get; set; } }
	public class GanttSeriesView : RangeBarSeriesView { public override Type DiagramType { get { return typeof(GanttDiagram); } } }
	public class SideBySideGanttSeriesView : GanttSeriesView { public double BarDistance { get; set; } public int BarDistanceFixed { get; set; } public bool EqualBarWidth { get; set; } }
	public abstract class FinancialSeriesViewBase : XYDiagram2DSeriesViewBase {
		public double LevelLineLength { get; set; }
		public int LineThickness { get; set; }
		public ReductionStockOptions ReductionOptions { get; } = new ReductionStockOptions();
		protected override int PointDimension { get { return 4; } }
	}
	public class StockSeriesView : FinancialSeriesViewBase { }
	public class CandleStickSeriesView : FinancialSeriesViewBase { }
	public class ReductionStockOptions : ChartElement { }
	public abstract class SwiftPlotSeriesViewBase : SeriesViewBase {
		public SwiftPlotDiagramAxisXBase AxisX { get; set; }
		public SwiftPlotDiagramAxisYBase AxisY { get; set; }
		public XYDiagramPaneBase Pane { get; set; }
		public override Type DiagramType { get { return typeof(SwiftPlotDiagram); } }
	}
	public class SwiftPlotSeriesView : SwiftPlotSeriesViewBase { public LineStyle LineStyle { get; } = new LineStyle(); }
	public abstract class XYDiagram3DSeriesViewBase : SeriesViewBase { public byte Transparency { get; set; } public override Type DiagramType { get { return typeof(XYDiagram3D); } } }
	public abstract class Bar3DSeriesView : XYDiagram3DSeriesViewBase { public bool BarDepthAuto { get; set; } = true; public double BarWidth { get; set; } }
	public class SideBySideBar3DSeriesView : Bar3DSeriesView { public double BarDistance { get; set; } public int BarDistanceFixed { get; set; } public bool EqualBarWidth { get; set; } }
	public class StackedBar3DSeriesView : Bar3DSeriesView { }
	public class FullStackedBar3DSeriesView : StackedBar3DSeriesView { }
	public class SideBySideStackedBar3DSeriesView : StackedBar3DSeriesView { public double BarDistance { get; set; } public int BarDistanceFixed { get; set; } public bool EqualBarWidth { get; set; } }
	public class SideBySideFullStackedBar3DSeriesView : FullStackedBar3DSeriesView { public double BarDistance { get; set; } public int BarDistanceFixed { get; set; } public bool EqualBarWidth { get; set; } }
	public class ManhattanBarSeriesView : Bar3DSeriesView { }
	public class Line3DSeriesView : XYDiagram3DSeriesViewBase { public int LineThickness { get; set; } public double LineWidth { get; set; } }
	public class StackedLine3DSeriesView : Line3DSeriesView { }
	public class FullStackedLine3DSeriesView : StackedLine3DSeriesView { }
	public class StepLine3DSeriesView : Line3DSeriesView { }
	public class Spline3DSeriesView : Line3DSeriesView { public int LineTensionPercent { get; set; } }
	public class Area3DSeriesView : XYDiagram3DSeriesViewBase { public double AreaWidth { get; set; } }
	public class StackedArea3DSeriesView : Area3DSeriesView { }
	public class FullStackedArea3DSeriesView : StackedArea3DSeriesView { }
	public class StepArea3DSeriesView : Area3DSeriesView { }
	public class SplineArea3DSeriesView : Area3DSeriesView { public int LineTensionPercent { get; set; } }
	public class StackedSplineArea3DSeriesView : StackedArea3DSeriesView { public int LineTensionPercent { get; set; } }
	public class FullStackedSplineArea3DSeriesView : FullStackedArea3DSeriesView { public int LineTensionPercent { get; set; } }
	public class RangeArea3DSeriesView : Area3DSeriesView { protected override int PointDimension { get { return 2; } } }
	public abstract class SimpleDiagramSeriesViewBase : SeriesViewBase {
		protected SimpleDiagramSeriesViewBase() { Titles = new SeriesTitleCollection(this); }
		public SeriesTitleCollection Titles { get; private set; }
		public override Type DiagramType { get { return typeof(SimpleDiagram); } }
	}
	public enum PieExplodeMode { None, All, MinValue, MaxValue, UsePoints, UseFilters, Others }
	public abstract class PieSeriesViewBase : SimpleDiagramSeriesViewBase {
		public PieExplodeMode ExplodeMode { get; set; }
		public int ExplodedDistancePercentage { get; set; }
		public ExplodedSeriesPointCollection ExplodedPoints { get; } = new ExplodedSeriesPointCollection();
	}
	public class ExplodedSeriesPointCollection : ChartElementCollection<SeriesPoint> { protected override bool OwnsItems { get { return false; } } }
	public class PieSeriesView : PieSeriesViewBase {
		public PolygonFillStyle FillStyle { get; } = new PolygonFillStyle();
		public CustomBorder Border { get; } = new CustomBorder();
		public double HeightToWidthRatio { get; set; }
		public double MinAllowedSizePercentage { get; set; }
		public int Rotation { get; set; }
		public bool RuntimeExploding { get; set; }
	}
	public class DoughnutSeriesView : PieSeriesView { public int HoleRadiusPercent { get; set; } }
	public class NestedDoughnutSeriesView : DoughnutSeriesView { public double InnerIndent { get; set; } public double Weight { get; set; } }
	public class Pie3DSeriesView : PieSeriesViewBase { public int Depth { get; set; } public PolygonFillStyle3D PieFillStyle { get; } = new PolygonFillStyle3D(); public double SizeAsPercentage { get; set; } public override Type DiagramType { get { return typeof(SimpleDiagram3D); } } }
	public class Doughnut3DSeriesView : Pie3DSeriesView { public int HoleRadiusPercent { get; set; } }
	public abstract class FunnelSeriesViewBase : SimpleDiagramSeriesViewBase { public int PointDistance { get; set; } }
	public class FunnelSeriesView : FunnelSeriesViewBase { public PolygonFillStyle FillStyle { get; } = new PolygonFillStyle(); public CustomBorder Border { get; } = new CustomBorder(); public double HeightToWidthRatio { get; set; } }
	public class Funnel3DSeriesView : FunnelSeriesViewBase { public int HoleRadiusPercent { get; set; } public override Type DiagramType { get { return typeof(FunnelDiagram3D); } } }
	public abstract class RadarSeriesViewBase : SeriesViewBase { public Shadow Shadow { get; } = new Shadow(); public override Type DiagramType { get { return typeof(RadarDiagram); } } }
	public class RadarPointSeriesView : RadarSeriesViewBase { }
	public class RadarLineSeriesView : RadarPointSeriesView { public LineStyle LineStyle { get; } = new LineStyle(); }
	public class ScatterRadarLineSeriesView : RadarLineSeriesView { }
	public class RadarAreaSeriesView : RadarPointSeriesView { public byte Transparency { get; set; } public PolygonFillStyle FillStyle { get; } = new PolygonFillStyle(); public CustomBorder Border { get; } = new CustomBorder(); }
	public class RadarRangeAreaSeriesView : RadarAreaSeriesView { public CustomBorder Border1 { get; } = new CustomBorder(); public CustomBorder Border2 { get; } = new CustomBorder(); protected override int PointDimension { get { return 2; } } }
	public class PolarPointSeriesView : RadarPointSeriesView { public override Type DiagramType { get { return typeof(PolarDiagram); } } }
	public class PolarLineSeriesView : RadarLineSeriesView { public override Type DiagramType { get { return typeof(PolarDiagram); } } }
	public class ScatterPolarLineSeriesView : ScatterRadarLineSeriesView { public override Type DiagramType { get { return typeof(PolarDiagram); } } }
	public class PolarAreaSeriesView : RadarAreaSeriesView { public override Type DiagramType { get { return typeof(PolarDiagram); } } }
	public class PolarRangeAreaSeriesView : RadarRangeAreaSeriesView { public override Type DiagramType { get { return typeof(PolarDiagram); } } }
	public class SimpleMarker : ChartElement { public int Size { get; set; } }
	public class TaskLinkOptions : ChartElement { public int ArrowHeight { get; set; } public int ArrowWidth { get; set; } public int MinIndent { get; set; } public int Thickness { get; set; } }
}
namespace DevExpress.XtraCharts.Native {
	public static class SeriesViewFactory {
		public static readonly ViewType[] ViewTypes = (ViewType[])Enum.GetValues(typeof(ViewType));
		static readonly Type[] viewClasses = {
			typeof(SideBySideBarSeriesView), typeof(StackedBarSeriesView), typeof(FullStackedBarSeriesView), typeof(SideBySideStackedBarSeriesView), typeof(SideBySideFullStackedBarSeriesView), typeof(SideBySideBar3DSeriesView), typeof(StackedBar3DSeriesView), typeof(FullStackedBar3DSeriesView), typeof(SideBySideStackedBar3DSeriesView), typeof(SideBySideFullStackedBar3DSeriesView), typeof(ManhattanBarSeriesView),
			typeof(PointSeriesView), typeof(BubbleSeriesView), typeof(LineSeriesView), typeof(StackedLineSeriesView), typeof(FullStackedLineSeriesView), typeof(StepLineSeriesView), typeof(SplineSeriesView), typeof(ScatterLineSeriesView), typeof(SwiftPlotSeriesView), typeof(Line3DSeriesView), typeof(StackedLine3DSeriesView), typeof(FullStackedLine3DSeriesView), typeof(StepLine3DSeriesView), typeof(Spline3DSeriesView),
			typeof(AreaSeriesView), typeof(StackedAreaSeriesView), typeof(FullStackedAreaSeriesView), typeof(StepAreaSeriesView), typeof(StackedStepAreaSeriesView), typeof(FullStackedStepAreaSeriesView), typeof(SplineAreaSeriesView), typeof(StackedSplineAreaSeriesView), typeof(FullStackedSplineAreaSeriesView),
			typeof(Area3DSeriesView), typeof(StackedArea3DSeriesView), typeof(FullStackedArea3DSeriesView), typeof(StepArea3DSeriesView), typeof(SplineArea3DSeriesView), typeof(StackedSplineArea3DSeriesView), typeof(FullStackedSplineArea3DSeriesView),
			typeof(RangeBarSeriesView), typeof(SideBySideRangeBarSeriesView), typeof(RangeAreaSeriesView), typeof(RangeArea3DSeriesView), typeof(PieSeriesView), typeof(DoughnutSeriesView), typeof(NestedDoughnutSeriesView), typeof(Pie3DSeriesView), typeof(Doughnut3DSeriesView), typeof(FunnelSeriesView), typeof(Funnel3DSeriesView),
			typeof(RadarPointSeriesView), typeof(RadarLineSeriesView), typeof(ScatterRadarLineSeriesView), typeof(RadarAreaSeriesView), typeof(RadarRangeAreaSeriesView), typeof(PolarPointSeriesView), typeof(PolarLineSeriesView), typeof(ScatterPolarLineSeriesView), typeof(PolarAreaSeriesView), typeof(PolarRangeAreaSeriesView), typeof(StockSeriesView), typeof(CandleStickSeriesView), typeof(GanttSeriesView), typeof(SideBySideGanttSeriesView)
		};
		public static readonly Image[] SeriesViewImages = new Image[ViewTypes.Length];
		public static ViewType DefaultViewType { get { return ViewType.Bar; } }
		public static SeriesViewBase CreateInstance(ViewType viewType) { return (SeriesViewBase)Activator.CreateInstance(viewClasses[Array.IndexOf(ViewTypes, viewType)]); }
		public static ViewType GetViewType(SeriesViewBase view) { return ViewTypes[Array.IndexOf(viewClasses, view.GetType())]; }
		public static string GetStringID(ViewType viewType) { return viewType.ToString(); }
	}
}
