/*
 * Wraps a 3D chart axis as a diagram item with a typed XRObject accessor.
 */
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class ChartAxis3DDiagramItem : XRChartElementDiagramItem {
        public Axis3D/*!*/ XRObject { get { return (Axis3D)base.XRObject; } }
    }
}
