/*
 * Defines the chart designer tree nodes that list a diagram's secondary X and Y axes, for swift
 * plot and XY diagrams. Each class only chooses the axis type for its generic base and supplies a
 * header; the base classes hold the children. Every node is built through a static Create that
 * passes a constructor lambda to ViewModelSource.Create, so callers get a POCO view model. The
 * protected constructors keep code outside the class hierarchy from constructing nodes directly.
 */
using System;
using System.Linq;
using System.Text;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
	[POCOViewModel]
	public class SwiftPlotDiagramAxisXCollectionNode : DiagramSecondaryAxesXCollectionNode<SwiftPlotDiagramSecondaryAxisX> {
		/// <summary>
		/// Wraps the protected constructor so callers receive the generated view-model type instead
		/// of a plain instance.
		/// </summary>
		public static SwiftPlotDiagramAxisXCollectionNode Create(ChartDiagramNode parent) {
			return ViewModelSource.Create(() => new SwiftPlotDiagramAxisXCollectionNode(parent));
		}
		protected SwiftPlotDiagramAxisXCollectionNode(ChartDiagramNode parent)
			: base(parent) {
		}
		public override string Header {
			// The header is the localized caption followed by the current child count, so with
			// three secondary axes it reads "caption (3)"; it is rebuilt on each read.
			get { return String.Format("{0} ({1})", ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_Tree_SwiftPlotSecondaryAxisXCollection), Children.Count); }
		}
	}
	[POCOViewModel]
	public class SwiftPlotDiagramAxisYCollectionNode : DiagramSecondaryAxesYCollectionNode<SwiftPlotDiagramSecondaryAxisY> {
		public static SwiftPlotDiagramAxisYCollectionNode Create(ChartDiagramNode parent) {
			return ViewModelSource.Create(() => new SwiftPlotDiagramAxisYCollectionNode(parent));
		}
		protected SwiftPlotDiagramAxisYCollectionNode(ChartDiagramNode parent)
			: base(parent) {
		}
		public override string Header {
			get { return String.Format("{0} ({1})", ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_Tree_SwiftPlotSecondaryAxisYCollection), Children.Count); }
		}
	}
	[POCOViewModel]
	public class XYDiagramAxisXCollectionNode : DiagramSecondaryAxesXCollectionNode<SecondaryAxisX> {
		public static XYDiagramAxisXCollectionNode Create(ChartDiagramNode parent) {
			return ViewModelSource.Create(() => new XYDiagramAxisXCollectionNode(parent));
		}
		protected XYDiagramAxisXCollectionNode(ChartDiagramNode parent)
			: base(parent) {
		}
		public override string Header {
			get { return String.Format("{0} ({1})", ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_Tree_XYDiagramSecondaryAxisXCollection), Children.Count); }
		}
	}
	[POCOViewModel]
	public class XYDiagramAxisYCollectionNode : DiagramSecondaryAxesYCollectionNode<SecondaryAxisY> {
		public static XYDiagramAxisYCollectionNode Create(ChartDiagramNode parent) {
			return ViewModelSource.Create(() => new XYDiagramAxisYCollectionNode(parent));
		}
		protected XYDiagramAxisYCollectionNode(ChartDiagramNode parent)
			: base(parent) {
		}
		public override string Header {
			get { return String.Format("{0} ({1})", ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_Tree_XYDiagramSecondaryAxisYCollection), Children.Count); }
		}
	}
}
