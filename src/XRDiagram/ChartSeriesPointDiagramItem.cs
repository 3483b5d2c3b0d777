/*
 * Wraps a series point as a diagram container that exposes its annotations through
 * IAnnotatedComponent. CreateElements builds a tracked annotation collection and lists it before
 * the base elements. AnnotationCollection stays null until CreateElements has run.
 */
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraCharts;
using System.Collections.Generic;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class ChartSeriesPointDiagramItem : XRChartElementDiagramContainer, IAnnotatedComponent {
        public SeriesPoint XRObject { get { return (SeriesPoint)base.XRObject; } }
        internal XRAnnotationCollection<SeriesPoint, AnnotationCollection> AnnotationCollection { get; private set; }
        AnnotationCollection IAnnotatedComponent.Annotations { get { return XRObject.Annotations; } }
        ILockableCollection IAnnotatedComponent.LockableCollection { get { return AnnotationCollection; } }
        internal override IList<ChartElement> CreateElements() {
            // A new collection replaces the previous one on each call. It gets
            // AnnotationUpdater.UpdateAnnotations as its update callback.
            AnnotationCollection = new XRAnnotationCollection<SeriesPoint, AnnotationCollection>(XRObject.Annotations, AnnotationUpdater.UpdateAnnotations);
            return ListAdapter<ChartElement>.FromTwoLists<Annotation, ChartElement>(AnnotationCollection, base.CreateElements());
        }
    }
}
