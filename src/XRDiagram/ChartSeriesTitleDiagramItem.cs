/*
 * Wraps a chart series title as a diagram item with a typed XRObject accessor.
 */
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class ChartSeriesTitleDiagramItem : XRChartElementDiagramItem {
        public SeriesTitle/*!*/ XRObject { get { return (SeriesTitle)base.XRObject; } }
    }
}
