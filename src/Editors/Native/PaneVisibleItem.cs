/*
 * Pairs a chart pane with a visibility flag. Pane asks the finder for the diagram item on every
 * read and casts its XRObject to XYDiagramPaneBase, while Visible is plain settable state.
 */
using System.Diagnostics.CodeAnalysis;
using DevExpress.Diagram.Core.Native;
using DevExpress.XtraCharts;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
    public class PaneVisibleItem {
        readonly DiagramItemFinder finder;
        public PaneVisibleItem(DiagramItemFinder finder) {
            this.finder = finder;
        }
        public XYDiagramPaneBase Pane { get { return (XYDiagramPaneBase)((XRChartElementDiagramItem)finder.FindItem()).XRObject; } }
        public bool Visible { get; set; }
    }
}
