/*
 * Presents a chart's annotation collection as an IList<Annotation> for the designer. Before each
 * read or removal, it passes the collection's owner to the supplied callback so the annotations
 * are refreshed. While the collection is locked through ILockableCollection, removals do nothing,
 * and removing by item returns false. Assigning through the indexer throws.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public partial class XRAnnotationCollection<TOwner, TCollection> : IList<Annotation>, ILockableCollection
        where TOwner : ChartElement
        where TCollection : ChartCollectionBase, IAnnotationCollection {
        readonly TCollection annotationCollection;
        /// <summary>
        /// Receives the collection's owner, cast to TOwner, each time the annotations need
        /// refreshing.
        /// </summary>
        readonly Action<TOwner> updateAnnotations;
        bool isLocked;
        int lockedCount;

        /// <summary>
        /// This interface view is where RemoveCore resolves its Remove call.
        /// </summary>
        IAnnotationCollection AnnotationCollection { get { return annotationCollection; } }

        public XRAnnotationCollection(TCollection annotationCollection, Action<TOwner> updateAnnotations) {
            this.annotationCollection = annotationCollection;
            this.updateAnnotations = updateAnnotations;
        }

        int IList<Annotation>.IndexOf(Annotation item) {
            UpdateAnnotations();
            return annotationCollection.IndexOf(item);
        }

        void IList<Annotation>.Insert(int index, Annotation item) {
            InsertCore(index, item);
        }

        void IList<Annotation>.RemoveAt(int index) {
            RemoveCore(index);
        }

        Annotation IList<Annotation>.this[int index] {
            get {
                UpdateAnnotations();
                return annotationCollection[index];
            }
            set { throw new NotSupportedException(); }
        }

        bool ICollection<Annotation>.Contains(Annotation item) {
            UpdateAnnotations();
            return annotationCollection.Contains(item);
        }

        bool ICollection<Annotation>.IsReadOnly {
            get {
                UpdateAnnotations();
                // The read-only state comes from the non-generic IList view of the underlying
                // collection.
                return ((IList)annotationCollection).IsReadOnly;
            }
        }

        bool ICollection<Annotation>.Remove(Annotation item) {
            UpdateAnnotations();
            // An item that is locked or not present gives false and leaves the collection
            // unchanged.
            if(isLocked || !annotationCollection.Contains(item))
                return false;
            RemoveCore(item);
            return true;
        }

        /// <summary>
        /// The index is resolved after the refresh, so it refers to the updated collection. Under a
        /// lock the call returns quietly without throwing.
        /// </summary>
        void RemoveCore(int index) {
            UpdateAnnotations();
            if(isLocked)
                return;
            RemoveCore(annotationCollection[index]);
        }

        void RemoveCore(Annotation annotation) {
            UpdateAnnotations();
            if(isLocked)
                return;
            AnnotationCollection.Remove(annotation);
        }

        void ILockableCollection.Lock(int lockedCount) {
            isLocked = true;
            this.lockedCount = lockedCount;
        }

        void ILockableCollection.Unlock() {
            isLocked = false;
        }

        void UpdateAnnotations() {
            // The owner is cast to TOwner, so an owner of a different ChartElement type throws
            // InvalidCastException.
            updateAnnotations((TOwner)annotationCollection.Owner);
        }
    }
}
