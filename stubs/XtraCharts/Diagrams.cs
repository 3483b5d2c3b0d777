// Plain stand-in for the framework's chart diagrams and panes (DevExpress.XtraCharts), written from the library's calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraCharts.Native;

namespace DevExpress.XtraCharts {
	public abstract class Diagram : ChartElement {
		protected virtual bool Contains(object obj) { return false; }
		protected virtual INativeGraphics CreateNativeGraphics(Graphics gr, IntPtr hDC, Rectangle bounds, Rectangle windowsBounds) { return null; }
	}
	public interface IXYDiagram2D {
		Axis2D AxisX { get; }
		Axis2D AxisY { get; }
		SecondaryAxisCollection SecondaryAxesX { get; }
		SecondaryAxisCollection SecondaryAxesY { get; }
	}
	public abstract class XYDiagram2D : Diagram {
		protected XYDiagram2D() { DefaultPane = Own(new XYDiagramDefaultPane()); Panes = new XYDiagramPaneCollection(this); }
		public XYDiagramDefaultPane DefaultPane { get; private set; }
		public XYDiagramPaneCollection Panes { get; private set; }
		public RectangleIndents Margins { get; } = new RectangleIndents();
		public int PaneDistance { get; set; }
		public List<XYDiagramPaneBase> GetAllPanes() { List<XYDiagramPaneBase> panes = new List<XYDiagramPaneBase> { DefaultPane }; panes.AddRange(Panes.Cast<XYDiagramPaneBase>()); return panes; }
		public List<Axis2D> GetAllAxesX() { IXYDiagram2D diagram = this as IXYDiagram2D; List<Axis2D> axes = new List<Axis2D>(); if(diagram != null) { axes.Add(diagram.AxisX); axes.AddRange(diagram.SecondaryAxesX.Cast<Axis2D>()); } return axes; }
		public List<Axis2D> GetAllAxesY() { IXYDiagram2D diagram = this as IXYDiagram2D; List<Axis2D> axes = new List<Axis2D>(); if(diagram != null) { axes.Add(diagram.AxisY); axes.AddRange(diagram.SecondaryAxesY.Cast<Axis2D>()); } return axes; }
	}
	public class XYDiagram : XYDiagram2D, IXYDiagram2D {
		public XYDiagram() {
			AxisX = Own(new AxisX());
			AxisY = Own(new AxisY());
			SecondaryAxesX = new SecondaryAxisXCollection(this);
			SecondaryAxesY = new SecondaryAxisYCollection(this);
		}
		public AxisX AxisX { get; private set; }
		public AxisY AxisY { get; private set; }
		public SecondaryAxisXCollection SecondaryAxesX { get; private set; }
		public SecondaryAxisYCollection SecondaryAxesY { get; private set; }
		Axis2D IXYDiagram2D.AxisX { get { return AxisX; } }
		Axis2D IXYDiagram2D.AxisY { get { return AxisY; } }
		SecondaryAxisCollection IXYDiagram2D.SecondaryAxesX { get { return SecondaryAxesX; } }
		SecondaryAxisCollection IXYDiagram2D.SecondaryAxesY { get { return SecondaryAxesY; } }
	}
	public class GanttDiagram : XYDiagram { }
	public class SwiftPlotDiagram : XYDiagram2D, IXYDiagram2D {
		public SwiftPlotDiagram() {
			AxisX = Own(new SwiftPlotDiagramAxisX());
			AxisY = Own(new SwiftPlotDiagramAxisY());
			SecondaryAxesX = new SwiftPlotDiagramSecondaryAxisXCollection(this);
			SecondaryAxesY = new SwiftPlotDiagramSecondaryAxisYCollection(this);
		}
		public SwiftPlotDiagramAxisX AxisX { get; private set; }
		public SwiftPlotDiagramAxisY AxisY { get; private set; }
		public SwiftPlotDiagramSecondaryAxisXCollection SecondaryAxesX { get; private set; }
		public SwiftPlotDiagramSecondaryAxisYCollection SecondaryAxesY { get; private set; }
		Axis2D IXYDiagram2D.AxisX { get { return AxisX; } }
		Axis2D IXYDiagram2D.AxisY { get { return AxisY; } }
		SecondaryAxisCollection IXYDiagram2D.SecondaryAxesX { get { return SecondaryAxesX; } }
		SecondaryAxisCollection IXYDiagram2D.SecondaryAxesY { get { return SecondaryAxesY; } }
	}
	public enum RotationType { UseMouseStandard, UseMouseAdvanced, UseMouseLinear }
	public abstract class Diagram3D : Diagram {
		public int HorizontalScrollPercent { get; set; }
		public int VerticalScrollPercent { get; set; }
		public int PerspectiveAngle { get; set; }
		public bool PerspectiveEnabled { get; set; }
		public RotationType RotationType { get; set; }
		/// <summary>
		/// ZoomPercent starts at 0 in this stub, unlike DevExpress, where a 3D diagram's zoom
		/// defaults to 100 percent.
		/// </summary>
		public int ZoomPercent { get; set; }
	}
	public class XYDiagram3D : Diagram3D {
		public XYDiagram3D() { AxisX = Own(new AxisX3D()); AxisY = Own(new AxisY3D()); }
		public AxisX3D AxisX { get; private set; }
		public AxisY3D AxisY { get; private set; }
		public BackgroundImage BackImage { get; } = new BackgroundImage();
		public RectangleFillStyle FillStyle { get; } = new RectangleFillStyle();
		public double PlaneDepthFixed { get; set; }
		public double SeriesDistance { get; set; }
		public double SeriesDistanceFixed { get; set; }
		public double SeriesIndentFixed { get; set; }
	}
	public class SimpleDiagram : Diagram { public int Dimension { get; set; } public bool EqualPieSize { get; set; } public RectangleIndents Margins { get; } = new RectangleIndents(); }
	public class SimpleDiagram3D : Diagram3D { public int Dimension { get; set; } }
	public class FunnelDiagram3D : SimpleDiagram3D { }
	public class RadarDiagram : Diagram {
		public RadarDiagram() { AxisX = Own(new RadarAxisX()); AxisY = Own(new RadarAxisY()); }
		public RadarAxisX AxisX { get; private set; }
		public RadarAxisY AxisY { get; private set; }
		public Color BackColor { get; set; }
		public BackgroundImage BackImage { get; } = new BackgroundImage();
		public Color BorderColor { get; set; }
		public bool BorderVisible { get; set; }
		public RectangleFillStyle FillStyle { get; } = new RectangleFillStyle();
		public RectangleIndents Margins { get; } = new RectangleIndents();
		public Shadow Shadow { get; } = new Shadow();
		public double StartAngleInDegrees { get; set; }
	}
	public class PolarDiagram : RadarDiagram { }
	public enum PaneSizeMode { UseWeight, UseSizeInPixels }
	public abstract class XYDiagramPaneBase : ChartElementNamed {
		protected XYDiagramPaneBase() { Annotations = new AnnotationCollection(this); }
		protected XYDiagramPaneBase(string name) : base(name) { Annotations = new AnnotationCollection(this); }
		public AnnotationCollection Annotations { get; private set; }
		public bool Visible { get; set; } = true;
		public BackgroundImage BackImage { get; } = new BackgroundImage();
		public RectangleFillStyle FillStyle { get; } = new RectangleFillStyle();
		public Shadow Shadow { get; } = new Shadow();
		public PaneSizeMode SizeMode { get; set; }
		/// <summary>
		/// Weight starts at 0 in this stub, unlike DevExpress, where a pane's weight defaults to 1
		/// so that panes share the space equally.
		/// </summary>
		public double Weight { get; set; }
	}
	public class XYDiagramPane : XYDiagramPaneBase { public XYDiagramPane() { } public XYDiagramPane(string name) : base(name) { } }
	public class XYDiagramDefaultPane : XYDiagramPaneBase { }
	public class XYDiagramPaneCollection : ChartElementNamedCollection<XYDiagramPane> { public XYDiagramPaneCollection(ChartElement owner) : base(owner, "Pane ") { } }
}
