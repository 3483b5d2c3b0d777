/*
 * Wraps a simple-diagram series view as a container whose only child elements are the view's
 * titles, adapted to a chart element list.
 */
using DevExpress.Mvvm.Native;
using DevExpress.XtraCharts;
using System.Collections.Generic;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class ChartSimpleDiagramSeriesViewBaseDiagramItem : XRChartElementDiagramContainer {
        public SimpleDiagramSeriesViewBase/*!*/ XRObject { get { return (SimpleDiagramSeriesViewBase)base.XRObject; } }
        internal override IList<ChartElement> CreateElements() {
            return ListAdapter<ChartElement>.FromObjectList(XRObject.Titles);
        }
    }
}
