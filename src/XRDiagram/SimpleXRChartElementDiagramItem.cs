/*
 * Abstract base for chart element items, with no members beyond a protected constructor.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public abstract class SimpleXRChartElementDiagramItem : XRChartElementDiagramItem {
        protected SimpleXRChartElementDiagramItem() {
        }
    }
}
