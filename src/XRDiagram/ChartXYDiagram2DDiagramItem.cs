/*
 * Wraps a 2D XY diagram as a container whose elements are its default pane followed by its extra
 * panes.
 */
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.XtraCharts;
using System;
using System.Collections.Generic;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class ChartXYDiagram2DDiagramItem : XRChartElementDiagramContainer {
        public new XYDiagram2D/*!*/ XRObject { get { return (XYDiagram2D)base.XRObject; } }
        internal override IList<ChartElement> CreateElements() {
            var panes = ListAdapter<XYDiagramPane>.FromObjectList(XRObject.Panes);
            // The default pane is a fixed one-item list; its write delegate throws
            // NotSupportedException.
            var defPane = ListAdapter<XYDiagramDefaultPane>.FromObject(() => XRObject.DefaultPane, _ => { throw new NotSupportedException(); });
            return ListAdapter<ChartElement>.FromTwoLists(defPane, panes);
        }
    }
}
