/*
 * Links chart annotations, chart diagram items and XRChart controls in the designer. The helpers
 * find the element an annotation is anchored to, resolve the diagram item that stands for that
 * element or the enclosing chart item, and make a detached copy of an XRChart.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraReports.Serialization;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    static class XRChartElementHelper {
        internal static DiagramItem GetAnnotationDiagramItemOwner(AnnotationDiagramItem annotationDiagramItem) {
            XRChartDiagramItem chartItem = annotationDiagramItem.Chart;
            object annotationOwner = GetAnnotationOwner(annotationDiagramItem.XRObject);
            // A chart-anchored annotation belongs to the chart item itself. Pane and series-point
            // owners get their item from the chart item's ItemFactory.
            if(!(annotationOwner is XRChart))
                return chartItem.ItemFactory((ChartElement)annotationOwner);
            return chartItem;
        }

        internal static object GetAnnotationOwner(Annotation annotation) {
            AnnotationAnchorPoint anchorPoint = annotation.AnchorPoint;
            if(anchorPoint is ChartAnchorPoint)
                return (XRChart)CommonUtils.FindChartContainer(anchorPoint);
            if(anchorPoint is PaneAnchorPoint)
                return ((PaneAnchorPoint)anchorPoint).Pane;
            if(anchorPoint is SeriesPointAnchorPoint)
                return ((SeriesPointAnchorPoint)anchorPoint).SeriesPoint;
            // Any other anchor point type throws.
            throw new InvalidOperationException();
        }

        internal static XRChartDiagramItem GetChartDiagramItem(IDiagramItem diagramItem) {
            // Recursive: each call climbs one ParentItem level until an XRChartDiagramItem is
            // found.
            return diagramItem as XRChartDiagramItem ?? GetChartDiagramItem(diagramItem.ParentItem());
        }

        internal static XRChart CloneXRChart(XRChart xrChart) {
            XRControlXmlSerializer xmlSerializer = new XRControlXmlSerializer();
            RootXmlObject serializationRoot = new RootXmlObject(new XRChart[] { xrChart });
            RootXmlObject deserializationRoot = new RootXmlObject();
            using(MemoryStream stream = new MemoryStream()) {
                // The copy is made through XML serialization: the chart is written to a memory
                // stream, the stream is rewound, and the data is read back into an empty root.
                xmlSerializer.SerializeRootObject(serializationRoot, stream);
                // The rewind is required, because otherwise deserialization would start at the end
                // of the written data.
                stream.Position = 0L;
                xmlSerializer.DeserializeObject(deserializationRoot, stream, string.Empty);
            }
            // Single throws unless deserialization produced exactly one control.
            XRChart xrCloneChart = (XRChart)Enumerable.Single<IComponent>(deserializationRoot.Controls);
            // Parent is cleared so that the copy is not attached to any band.
            xrCloneChart.Parent = null;
            // Assign then copies the source chart's settings onto the copy's Chart.
            xrCloneChart.Chart.Assign(xrChart.Chart);
            return xrCloneChart;
        }
    }
}
