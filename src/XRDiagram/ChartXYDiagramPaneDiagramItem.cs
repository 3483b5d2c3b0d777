/*
 * Exposes an XY diagram pane as an annotated container. CreateElements builds a tracked collection
 * over the pane's annotations and lists it ahead of the base elements.
 */
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraCharts;
using System.Collections.Generic;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class ChartXYDiagramPaneDiagramItem : XRChartElementDiagramContainer, IAnnotatedComponent {
        public XYDiagramPaneBase XRObject { get { return (XYDiagramPaneBase)base.XRObject; } }
        /// <summary>
        /// Null until CreateElements runs. The explicit LockableCollection member returns this same
        /// object.
        /// </summary>
        internal XRAnnotationCollection<XYDiagramPaneBase, AnnotationCollection> AnnotationCollection { get; private set; }
        AnnotationCollection IAnnotatedComponent.Annotations { get { return XRObject.Annotations; } }
        ILockableCollection IAnnotatedComponent.LockableCollection { get { return AnnotationCollection; } }
        internal override IList<ChartElement> CreateElements() {
            // Each call builds a new collection and replaces the stored one, with
            // AnnotationUpdater.UpdateAnnotations as its update callback.
            AnnotationCollection = new XRAnnotationCollection<XYDiagramPaneBase, AnnotationCollection>(XRObject.Annotations, AnnotationUpdater.UpdateAnnotations);
            return ListAdapter<ChartElement>.FromTwoLists<Annotation, ChartElement>(AnnotationCollection, base.CreateElements());
        }
    }
}
