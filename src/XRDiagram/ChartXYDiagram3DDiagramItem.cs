/*
 * Wraps a 3D XY diagram as a container whose only elements are its X and Y axes. Each axis is read
 * through a one-item list whose write delegate throws NotSupportedException.
 */
using DevExpress.Mvvm.Native;
using DevExpress.XtraCharts;
using System;
using System.Collections.Generic;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class ChartXYDiagram3DDiagramItem : XRChartElementDiagramContainer {
        public XYDiagram3D/*!*/ XRObject { get { return (XYDiagram3D)base.XRObject; } }
        internal override IList<ChartElement> CreateElements() {
            var axes = ListAdapter<ChartElement>.FromTwoLists(
                ListAdapter<AxisX3D>.FromObject(() => XRObject.AxisX, _ => { throw new NotSupportedException(); }),
                ListAdapter<AxisY3D>.FromObject(() => XRObject.AxisY, _ => { throw new NotSupportedException(); }));
            return axes;
        }
    }
}
