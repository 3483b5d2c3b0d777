// Plain stand-in for the framework's mapped list adapters (DevExpress.Mvvm.Native), written from the library's calls:
// two lists shown as one that keeps each item at the position it was inserted at, whichever list holds it.
// Map gives, per position, the item's index in the two lists taken one after the other; the designer stores and restores it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.Mvvm.Native {
    sealed class MappedTwoLists : ListBase, IMappedList {
        readonly IList first, second;
        readonly Func<object, bool> belongsToFirst;
        List<object> view;
        public MappedTwoLists(IList first, IList second, Func<object, bool> belongsToFirst) { this.first = first; this.second = second; this.belongsToFirst = belongsToFirst; }
        public IList<int> Map {
            get { var items = Items(); var index = IndexOf(items); return View(items).Select(x => index[x]).ToList(); }
            set { var items = Items(); view = value == null || value.Count != items.Count ? null : value.Select(x => items[x]).ToList(); }
        }
        // The items of the two lists taken one after the other; each inner list is read once.
        List<object> Items() {
            var items = first.Cast<object>().ToList();
            items.AddRange(second.Cast<object>());
            return items;
        }
        static Dictionary<object, int> IndexOf(List<object> items) {
            var index = new Dictionary<object, int>(ReferenceComparer.Instance);
            for(int i = 0; i < items.Count; i++) index[items[i]] = i;
            return index;
        }
        // The items in their shown order; items the lists gained or lost by other means are added at their own place or dropped.
        List<object> View(List<object> items) {
            if(view == null) view = items.ToList();
            var present = new HashSet<object>(items, ReferenceComparer.Instance);
            view.RemoveAll(x => !present.Contains(x));
            var shown = new HashSet<object>(view, ReferenceComparer.Instance);
            for(int i = 0; i < items.Count; i++)
                if(!shown.Contains(items[i])) view.Insert(Math.Min(i, view.Count), items[i]);
            return view;
        }
        public override int Count { get { return first.Count + second.Count; } }
        public override IEnumerator GetEnumerator() { return View(Items()).ToList().GetEnumerator(); }
        public override object this[int index] {
            get { return View(Items())[index]; }
            set {
                var items = Items();
                int inner = IndexOf(items)[View(items)[index]];
                if(inner < first.Count) first[inner] = value; else second[inner - first.Count] = value;
                view[index] = value;
            }
        }
        // The view index maps to the position after the items of the same list shown before it.
        public override void Insert(int index, object value) {
            var items = Items();
            var current = View(items);
            index = Math.Min(index, current.Count);
            var positions = IndexOf(items);
            bool toFirst = belongsToFirst(value);
            int before = current.Take(index).Count(x => positions[x] < first.Count == toFirst);
            if(toFirst) first.Insert(before, value); else second.Insert(before, value);
            current.Insert(index, value);
        }
        public override void RemoveAt(int index) {
            var items = Items();
            var current = View(items);
            int inner = IndexOf(items)[current[index]];
            current.RemoveAt(index);
            if(inner < first.Count) first.RemoveAt(inner); else second.RemoveAt(inner - first.Count);
        }
        sealed class ReferenceComparer : IEqualityComparer<object> {
            public static readonly ReferenceComparer Instance = new ReferenceComparer();
            bool IEqualityComparer<object>.Equals(object x, object y) { return ReferenceEquals(x, y); }
            int IEqualityComparer<object>.GetHashCode(object obj) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj); }
        }
    }
    sealed class MappedListAdapter<T> : ObjectListAdapter<T>, IMappedList {
        readonly IMappedList inner;
        public MappedListAdapter(IMappedList inner) : base(inner) { this.inner = inner; }
        public IList<int> Map { get { return inner.Map; } set { inner.Map = value; } }
    }
}
