/*
 * The rest of the annotation list of a chart or series point. While the list is locked (an
 * annotation is being moved to another owner) it keeps the count it was locked with, and adding
 * or removing annotations has no effect; otherwise every call goes to the chart's annotations.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    partial class XRAnnotationCollection<TOwner, TCollection> {
        int Count {
            get {
                UpdateAnnotations();
                return isLocked ? Math.Min(lockedCount, annotationCollection.Count) : annotationCollection.Count;
            }
        }
        void InsertCore(int index, Annotation item) {
            UpdateAnnotations();
            if(isLocked)
                return;
            ((IList)annotationCollection).Insert(index, item);
        }
        int ICollection<Annotation>.Count { get { return Count; } }
        void ICollection<Annotation>.Add(Annotation item) {
            InsertCore(Count, item);
        }
        void ICollection<Annotation>.Clear() {
            UpdateAnnotations();
            if(isLocked)
                return;
            for(int i = annotationCollection.Count - 1; i >= 0; i--)
                RemoveCore(i);
        }
        void ICollection<Annotation>.CopyTo(Annotation[] array, int arrayIndex) {
            foreach(var annotation in Enumerate())
                array[arrayIndex++] = annotation;
        }
        IEnumerable<Annotation> Enumerate() {
            int count = Count;
            return Enumerable.Range(0, count).Select(i => annotationCollection[i]).ToList();
        }
        IEnumerator<Annotation> IEnumerable<Annotation>.GetEnumerator() {
            return Enumerate().GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator() {
            return Enumerate().GetEnumerator();
        }
    }
}
