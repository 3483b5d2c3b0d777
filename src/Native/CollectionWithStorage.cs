/*
 * Keeps an observable list of T in step with a backing IList of another item type. Every insert,
 * set, remove, move and clear is applied to the storage first, through a converter, and then to
 * the list itself. Reset rebuilds the list from the storage with change events muted, then raises
 * a single Reset event.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class CollectionWithStorage<T, TStorageItem> : ObservableCollection<T>, ICollectionWithStorage
    {
        private readonly IList<TStorageItem> storage;
        private readonly Func<T,TStorageItem> convertToStorageItem;
        private readonly Func<TStorageItem,T> convertFromStorageItem;

        /// <summary>
        /// The list starts as a converted copy of the storage, so both share count and order; each
        /// later change hits both at the same index, keeping them aligned.
        /// </summary>
        public CollectionWithStorage(IList<TStorageItem> storage, Func<T, TStorageItem> convertToStorageItem, Func<TStorageItem, T> convertFromStorageItem) : base(storage.Select(convertFromStorageItem)) {
            this.storage = storage;
            this.convertToStorageItem = convertToStorageItem;
            this.convertFromStorageItem = convertFromStorageItem;
            ((ICollectionWithStorage)this).AllowNotifications = true;
        }
        bool ICollectionWithStorage.AllowNotifications { get; set; }

        protected override void ClearItems() {
            storage.Clear();
            base.ClearItems();
        }

        protected override void InsertItem(int index,T item) {
            // If the conversion or the storage insert throws, the base insert never runs and no
            // change event is raised.
            storage.Insert(index,convertToStorageItem(item));
            base.InsertItem(index,item);
        }

        protected override void SetItem(int index,T item) {
            storage[index] = convertToStorageItem(item);
            base.SetItem(index,item);
        }

        protected override void RemoveItem(int index) {
            storage.RemoveAt(index);
            base.RemoveItem(index);
        }

        protected override void MoveItem(int oldIndex, int newIndex)
        {
            // Remove then reinsert matches the base move: [a,b,c] moved from 0 to 2 gives [b,c,a]
            // in both.
            var item = storage[oldIndex];
            storage.RemoveAt(oldIndex);
            storage.Insert(newIndex, item);
            base.MoveItem(oldIndex, newIndex);
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e) {
            // Events are dropped while this flag is false, which Reset uses to hide its per-item
            // rebuild.
            if(!((ICollectionWithStorage)this).AllowNotifications)
                return;
            
            base.OnCollectionChanged(e);
        }

        void ICollectionWithStorage.Reset() {
            ICollectionWithStorage self = this;
            self.AllowNotifications = false;
            // Base methods are called so the storage is neither cleared nor refilled; only the
            // list is rebuilt from it.
            base.ClearItems();
            foreach (TStorageItem item in storage)
                base.InsertItem(Count, convertFromStorageItem(item));
            self.AllowNotifications = true;
            // One Reset event tells listeners to reread the whole list.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
