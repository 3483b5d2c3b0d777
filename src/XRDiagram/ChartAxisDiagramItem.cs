/*
 * Extends the 2D axis item for axes that have scale breaks. The scale breaks are placed ahead of
 * the constant lines and strips from the base list.
 */
using DevExpress.Mvvm.Native;
using DevExpress.XtraCharts;
using System.Collections.Generic;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class ChartAxisDiagramItem<T> : ChartAxis2DDiagramItem<T> where T : Axis {
        public new T/*!*/ XRObject { get { return base.XRObject; } }
        internal override IList<ChartElement> CreateElements() {
            var elements = base.CreateElements();
            var scaleBreaks = ListAdapter<ScaleBreak>.FromObjectList(XRObject.ScaleBreaks);
            elements = ListAdapter<ChartElement>.FromTwoLists(scaleBreaks, elements);
            return elements;
        }
    }
}
