/*
 * Extends the 2D XY diagram item for swift plot diagrams. The element order is secondary axes,
 * then the primary X and Y axes, then the default pane and extra panes inherited from the base.
 */
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.XtraCharts;
using System;
using System.Collections.Generic;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class ChartSwiftPlotDiagramDiagramItem : ChartXYDiagram2DDiagramItem {
        internal override IList<ChartElement> CreateElements() {
            var elements = base.CreateElements();
            // Each primary axis is wrapped as a one-item list. The second delegate throws
            // NotSupportedException, so writing through these entries fails instead of replacing
            // an axis.
            var axes = ListAdapter<SwiftPlotDiagramAxis>.FromTwoLists(
                ListAdapter<SwiftPlotDiagramAxisX>.FromObject(() => XRObject.AxisX, _ => { throw new NotSupportedException(); }),
                ListAdapter<SwiftPlotDiagramAxisY>.FromObject(() => XRObject.AxisY, _ => { throw new NotSupportedException(); }));
            elements = ListAdapter<ChartElement>.FromTwoLists(axes, elements);
            var secondaryAxes = ListAdapter<SwiftPlotDiagramAxis>.FromTwoLists(
                ListAdapter<SwiftPlotDiagramSecondaryAxisX>.FromObjectList(XRObject.SecondaryAxesX),
                ListAdapter<SwiftPlotDiagramSecondaryAxisY>.FromObjectList(XRObject.SecondaryAxesY));
            elements = ListAdapter<ChartElement>.FromTwoLists(secondaryAxes, elements);
            return elements;
        }

        public new SwiftPlotDiagram/*!*/ XRObject { get { return (SwiftPlotDiagram)base.XRObject; } }
    }
}
