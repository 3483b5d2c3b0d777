/*
 * Builds the designer tree node for a chart's diagram. Its header is fixed once in the constructor
 * from the concrete diagram type, and its child nodes are chosen by that type too. XY and
 * swift-plot diagrams get a default pane, a pane collection, primary X and Y axes and two
 * secondary-axis collections. 3D XY and radar diagrams get only their own X and Y axis nodes, and
 * any other diagram type gets no children. FindNodeToAdd sends newly added panes and secondary
 * axes to the matching collection child. Anything else goes to the base class.
 */
using System.Linq;
using System.Text;
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using System.Windows.Media;
using DevExpress.XtraCharts;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.Xpf.Diagram;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
    [POCOViewModel]
    public class ChartDiagramNode : ChartElementNodeBase {
        /// <summary>
        /// Goes through ViewModelSource.Create because the constructor is protected and the class
        /// is a POCO view model, so instances must come from the generated type.
        /// </summary>
        public static ChartDiagramNode Create(ChartNode parent) {
            return ViewModelSource.Create(() => new ChartDiagramNode(parent));
        }
        readonly string header;
        /// <summary>
        /// The base node is bound to the parent chart's current Diagram. The header is computed
        /// here once, so later reads of Header do not recheck the diagram type.
        /// </summary>
        protected ChartDiagramNode(ChartNode parent) : base(parent, parent.Component.Diagram) {
            header = GetHeader(Component);
        }
        public override ImageSource Icon {
            // The icon is the same 2D XY diagram image whatever the diagram's actual type.
            get { return ReportDesignerImageLoader.GetImageSource(@"ChartDesigner/" + typeof(XYDiagram).Name + "2D"); }
        }
        public override string Header {
            get { return header; }
        }
        public DevExpress.XtraCharts.Diagram Component {
            get { return (DevExpress.XtraCharts.Diagram)base.Component; }
        }
        /// <summary>
        /// Each matching branch returns at once, so a diagram gets the child set of the first type
        /// test it passes. Children are added in the order listed.
        /// </summary>
        protected override void InitializeChildren() {
            if(Component is XYDiagram) {
                AddChild(DiagramDefaultPaneNode.Create(this));
                AddChild(DiagramPaneCollectionNode.Create(this));
                AddChild(DiagramAxisXNode.Create(this));
                AddChild(DiagramAxisYNode.Create(this));
                AddChild(XYDiagramAxisXCollectionNode.Create(this));
                AddChild(XYDiagramAxisYCollectionNode.Create(this));
                return;
            }
            if(Component is SwiftPlotDiagram) {
                AddChild(DiagramDefaultPaneNode.Create(this));
                AddChild(DiagramPaneCollectionNode.Create(this));
                AddChild(DiagramAxisXNode.Create(this));
                AddChild(DiagramAxisYNode.Create(this));
                AddChild(SwiftPlotDiagramAxisXCollectionNode.Create(this));
                AddChild(SwiftPlotDiagramAxisYCollectionNode.Create(this));
                return;
            } 
            if(Component is XYDiagram3D) {
                AddChild(DiagramAxisX3DNode.Create(this));
                AddChild(DiagramAxisY3DNode.Create(this));
                return;
            }
            if(Component is RadarDiagram) {
                AddChild(DiagramRadarAxisXNode.Create(this));
                AddChild(DiagramRadarAxisYNode.Create(this));
                return;
            }
        }
        /// <summary>
        /// Enumerable.First throws InvalidOperationException when no child matches. The matching
        /// collection node must already exist among the children for these component types.
        /// </summary>
        internal override ChartElementNodeBase FindNodeToAdd(object component) {
            if(component is XYDiagramPane) return Children.First(x => x is DiagramPaneCollectionNode);
            if(component is SecondaryAxisX) return Children.First(x => x is DiagramSecondaryAxesXCollectionNode<SecondaryAxisX>);
            if(component is SecondaryAxisY) return Children.First(x => x is DiagramSecondaryAxesYCollectionNode<SecondaryAxisY>);
            if(component is SwiftPlotDiagramSecondaryAxisX) return Children.First(x => x is DiagramSecondaryAxesXCollectionNode<SwiftPlotDiagramSecondaryAxisX>);
            if(component is SwiftPlotDiagramSecondaryAxisY) return Children.First(x => x is DiagramSecondaryAxesYCollectionNode<SwiftPlotDiagramSecondaryAxisY>);
            return base.FindNodeToAdd(component);
        }
        /// <summary>
        /// The tests run in order and the first match wins, so a diagram that passes several tests
        /// gets the earliest header. A type that matches none yields a null header.
        /// </summary>
        static string GetHeader(DevExpress.XtraCharts.Diagram diagram) {
            if(diagram is SimpleDiagram3D) return ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_Tree_SimpleDiagram3D);
            if(diagram is FunnelDiagram3D) return ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_Tree_FunnelDiagram3D);
            if(diagram is XYDiagram3D) return ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_Tree_XYDiagram3D);
            if(diagram is XYDiagram) return ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_Tree_XYDiagram);
            if(diagram is GanttDiagram) return ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_Tree_GanttDiagram);
            if(diagram is RadarDiagram) return ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_Tree_RadarDiagram);
            if(diagram is PolarDiagram) return ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_Tree_PolarDiagram);
            if(diagram is SimpleDiagram) return ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_Tree_SimpleDiagram);
            if(diagram is SwiftPlotDiagram) return ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_Tree_SwiftPlotDiagram);
            return null;
        }
    }
}
