/*
 * Mirrors the contents of an observable collection into an owner's logical children. StartSync
 * subscribes to CollectionChanged, and each later change becomes AddChild or RemoveChild calls on
 * the owner plus the caller's own add and remove callbacks. Each subscription keeps a private list
 * of the items it has added, so a Reset, which reports no old items, can still undo them. Items
 * already in the collection when StartSync runs are not added; only changes made after subscribing
 * are mirrored.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using DevExpress.Xpf.Core;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    static class SyncLogicalItemsHelper {
        public static void StartSync(ILogicalOwner owner, INotifyCollectionChanged collection, Action<object> addLogicalItem, Action<object> removeLogicalItem) {
            // The handler closure captures this list, so it lasts as long as the subscription and
            // is shared by every later event on this collection.
            var addedItems = new List<object>();
            collection.CollectionChanged += (sender, e) => OnCollectionChanged((IEnumerable)sender, e, owner, addedItems, addLogicalItem, removeLogicalItem);
        }

        // A Reset (a cleared collection) carries no old items: the items added before are removed, and those the collection holds now are added.
        static void OnCollectionChanged(IEnumerable collection, NotifyCollectionChangedEventArgs args, ILogicalOwner owner, List<object> addedItems, Action<object> addLogicalItem, Action<object> removeLogicalItem) {
            switch(args.Action) {
                case NotifyCollectionChangedAction.Add:
                    AddLogicItems(owner, args.NewItems, addedItems, addLogicalItem);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    RemoveLogicItems(owner, args.OldItems, addedItems, removeLogicalItem);
                    break;
                case NotifyCollectionChangedAction.Replace:
                    RemoveLogicItems(owner, args.OldItems, addedItems, removeLogicalItem);
                    AddLogicItems(owner, args.NewItems, addedItems, addLogicalItem);
                    break;
                case NotifyCollectionChangedAction.Reset:
                    // ToList takes a copy because RemoveLogicItems removes entries from addedItems
                    // while it loops over them.
                    RemoveLogicItems(owner, addedItems.ToList(), addedItems, removeLogicalItem);
                    // The sender is the collection itself, so after a Reset its current items are
                    // added again from scratch.
                    AddLogicItems(owner, collection, addedItems, addLogicalItem);
                    break;
            }
        }

        static void AddLogicItems(ILogicalOwner owner, IEnumerable logicalItems, List<object> addedItems, Action<object> addLogicalItem) {
            // Null item lists, such as OldItems on an Add event, are skipped.
            if(logicalItems == null)
                return;
            foreach(object item in logicalItems) {
                addedItems.Add(item);
                owner.AddChild(item);
                addLogicalItem(item);
            }
        }

        static void RemoveLogicItems(ILogicalOwner owner, IEnumerable logicalItems, List<object> addedItems, Action<object> removeLogicalItem) {
            if(logicalItems == null)
                return;
            foreach(object item in logicalItems) {
                addedItems.Remove(item);
                // Removal runs in the reverse order of AddLogicItems: the caller's callback runs
                // first, then the owner drops the child.
                removeLogicalItem(item);
                owner.RemoveChild(item);
            }
        }
    }
}
