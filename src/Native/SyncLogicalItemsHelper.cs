using System;
using System.Collections;
using System.Collections.Specialized;
using DevExpress.Xpf.Core;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    static class SyncLogicalItemsHelper {
        public static void StartSync(ILogicalOwner owner, INotifyCollectionChanged collection, Action<object> addLogicalItem, Action<object> removeLogicalItem) {
            collection.CollectionChanged += (_, e) => OnCollectionChanged(e, owner, addLogicalItem, removeLogicalItem);
        }

        static void OnCollectionChanged(NotifyCollectionChangedEventArgs args, ILogicalOwner owner, Action<object> addLogicalItem, Action<object> removeLogicalItem) {
            switch(args.Action) {
                case NotifyCollectionChangedAction.Add:
                    AddLogicItems(owner, args.NewItems, addLogicalItem);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    RemoveLogicItems(owner, args.OldItems, removeLogicalItem);
                    break;
                case NotifyCollectionChangedAction.Replace:
                case NotifyCollectionChangedAction.Reset:
                    RemoveLogicItems(owner, args.OldItems, removeLogicalItem);
                    AddLogicItems(owner, args.NewItems, addLogicalItem);
                    break;
            }
        }

        static void AddLogicItems(ILogicalOwner owner, IEnumerable logicalItems, Action<object> addLogicalItem) {
            if(logicalItems == null)
                return;
            foreach(object item in logicalItems) {
                owner.AddChild(item);
                addLogicalItem(item);
            }
        }

        static void RemoveLogicItems(ILogicalOwner owner, IEnumerable logicalItems, Action<object> removeLogicalItem) {
            if(logicalItems == null)
                return;
            foreach(object item in logicalItems) {
                removeLogicalItem(item);
                owner.RemoveChild(item);
            }
        }
    }
}
