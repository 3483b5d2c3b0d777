/*
 * Exposes a 2D axis's constant lines and strips as one chart element list for the diagram, with
 * constant lines first. The axis is typed by T.
 */
using DevExpress.Mvvm.Native;
using DevExpress.XtraCharts;
using System.Collections.Generic;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class ChartAxis2DDiagramItem<T> : XRChartElementDiagramContainer where T : Axis2D {
        public T/*!*/ XRObject { get { return (T)base.XRObject; } }
        internal override IList<ChartElement> CreateElements() {
            var axis = XRObject;
            var constantLines = ListAdapter<ConstantLine>.FromObjectList(axis.ConstantLines);
            var strips = ListAdapter<Strip>.FromObjectList(XRObject.Strips);
            return ListAdapter<ChartElement>.FromTwoLists(constantLines, strips);
        }
    }
}
