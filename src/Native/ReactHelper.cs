/*
 * Watches a tree of observable collections. getCollection yields each node's children, and each
 * child reached is walked the same way, so onChanged fires for a change at any depth. A dictionary
 * shared within one Subscribe call maps each descendant to its collection handler and to the
 * number of places it currently appears. A node reachable from several parents is therefore hooked
 * once and released only when its last occurrence goes. Each node also keeps a list of its current
 * children.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	static class ReactHelper {
		public static void Subscribe<TOwner>(TOwner source, Func<TOwner, IEnumerable> getCollection, Action<NotifyCollectionChangedEventArgs> onChanged) {
			// There is one storage per Subscribe call, so separate subscriptions never share
			// counts.
			var dic = new Dictionary<TOwner, Info>();
			SubscribeCore(dic, source, getCollection, onChanged);
		}
		static NotifyCollectionChangedEventHandler SubscribeCore<TOwner>(IDictionary<TOwner, Info> storage, TOwner source, Func<TOwner, IEnumerable> getCollection, Action<NotifyCollectionChangedEventArgs> onChanged) {
			var collection = getCollection(source);
			NotifyCollectionChangedEventHandler handler = null;
			var items = new List<TOwner>();
			INotifyCollectionChanged notifyCollectionChanged = collection as INotifyCollectionChanged;
			if(notifyCollectionChanged != null) {
				// The closure captures this node's own items list, so each collection's events
				// update only the children tracked for that node.
				handler = (s, e) => NotifyCollectionChanged(e, source, storage, items, getCollection, onChanged);
				notifyCollectionChanged.CollectionChanged += handler;
			}
			// Children are walked even when this collection cannot notify, so notifying
			// collections deeper in the tree are still watched.
			foreach(TOwner item in collection) {
				AddItem(storage, item, getCollection, onChanged);
				items.Add(item);
			}
			// This is null when the collection cannot notify; the caller stores it as the child's
			// handler.
			return handler;
		}
		static void NotifyCollectionChanged<TOwner>(NotifyCollectionChangedEventArgs e, TOwner source, IDictionary<TOwner, Info> storage,
			List<TOwner> items, Func<TOwner, IEnumerable> getCollection, Action<NotifyCollectionChangedEventArgs> onChanged) {
			switch(e.Action) {
				case NotifyCollectionChangedAction.Add:
					foreach(TOwner item in e.NewItems) {
						AddItem(storage, item, getCollection, onChanged);
						items.Add(item);
					}
					break;
				case NotifyCollectionChangedAction.Remove:
					foreach(TOwner item in e.OldItems) {
						RemoveItem(storage, item, getCollection);
						items.Remove(item);
					}
					break;
				case NotifyCollectionChangedAction.Reset:
					// Reset carries no old items, so the remembered list is copied (the loop
					// changes it), every child is released, and then the fresh contents are
					// re-added.
					var oldItems = items.ToArray();
					foreach(TOwner item in oldItems) {
						RemoveItem(storage, item, getCollection);
						items.Remove(item);
					}
					foreach(TOwner item in getCollection(source)) {
						AddItem(storage, item, getCollection, onChanged);
						items.Add(item);
					}
					break;
				case NotifyCollectionChangedAction.Replace:
					foreach(TOwner item in e.OldItems) {
						RemoveItem(storage, item, getCollection);
						items.Remove(item);
					}
					foreach(TOwner item in e.NewItems) {
						AddItem(storage, item, getCollection, onChanged);
						items.Add(item);
					}
					break;
			}
			// Runs after storage and lists are updated, for every action including Move, which
			// changes no subscriptions.
			onChanged(e);
		}
		static void Unsubscribe<TOwner>(IDictionary<TOwner, Info> storage, TOwner source, Func<TOwner, IEnumerable> getCollection) {
			var collection = getCollection(source);
			INotifyCollectionChanged notifyCollectionChanged = collection as INotifyCollectionChanged;
			if(notifyCollectionChanged != null) {
				// Detaches the exact delegate stored when the node was first added.
				notifyCollectionChanged.CollectionChanged -= storage[source].Handler;
			}
			storage.Remove(source);
			// Each child loses one occurrence; grandchildren are released only when their own
			// count reaches zero.
			foreach(TOwner item in collection)
				RemoveItem(storage, item, getCollection);
		}
		static void AddItem<TOwner>(IDictionary<TOwner, Info> storage, TOwner item, Func<TOwner, IEnumerable> getCollection, Action<NotifyCollectionChangedEventArgs> onChanged) {
			// Example: an item placed under two parents is subscribed on the first add with count
			// 1, and the second add only raises the count to 2.
			if(!storage.ContainsKey(item)) {
				var handler = SubscribeCore(storage, item, getCollection, onChanged);
				storage.Add(item, new Info(handler));
			} else {
				storage[item].Count++;
			}
		}
		static void RemoveItem<TOwner>(IDictionary<TOwner, Info> storage, TOwner item, Func<TOwner, IEnumerable> getCollection) {
			// At count 1 the item is fully unsubscribed and removed from storage; a count of 2
			// drops to 1 and the item stays hooked.
			if(storage[item].Count == 1) {
				Unsubscribe(storage, item, getCollection);
			} else {
				storage[item].Count--;
			}
		}
		/// <summary>
		/// Per-node bookkeeping: the handler attached to the node's collection and the number of
		/// occurrences still holding it.
		/// </summary>
		class Info {
			readonly NotifyCollectionChangedEventHandler handler;
			public Info(NotifyCollectionChangedEventHandler handler) {
				this.handler = handler;
				Count = 1;
			}
			public int Count { get; set; }
			public NotifyCollectionChangedEventHandler Handler { get { return handler; } }
		}
	}
}
