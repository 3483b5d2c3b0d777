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
            get { return View().Select(InnerIndexOf).ToList(); }
            set { view = value == null || value.Count != Count ? null : value.Select(Inner).ToList(); }
        }
        object Inner(int index) { return index < first.Count ? first[index] : second[index - first.Count]; }
        int InnerIndexOf(object item) {
            for(int i = 0; i < Count; i++) if(ReferenceEquals(Inner(i), item)) return i;
            return -1;
        }
        // The items in their shown order; items the lists gained or lost by other means are added at their own place or dropped.
        List<object> View() {
            if(view == null) view = Enumerable.Range(0, Count).Select(Inner).ToList();
            view.RemoveAll(x => InnerIndexOf(x) < 0);
            for(int i = 0; i < Count; i++) {
                object item = Inner(i);
                if(!view.Any(x => ReferenceEquals(x, item))) view.Insert(Math.Min(i, view.Count), item);
            }
            return view;
        }
        public override int Count { get { return first.Count + second.Count; } }
        public override object this[int index] {
            get { return View()[index]; }
            set {
                int inner = InnerIndexOf(View()[index]);
                if(inner < first.Count) first[inner] = value; else second[inner - first.Count] = value;
                view[index] = value;
            }
        }
        public override void Insert(int index, object value) {
            var current = View();
            if(belongsToFirst(value)) first.Insert(Math.Min(index, first.Count), value);
            else second.Insert(Math.Max(0, Math.Min(index - first.Count, second.Count)), value);
            current.Insert(Math.Min(index, current.Count), value);
        }
        public override void RemoveAt(int index) {
            var current = View();
            int inner = InnerIndexOf(current[index]);
            current.RemoveAt(index);
            if(inner < first.Count) first.RemoveAt(inner); else second.RemoveAt(inner - first.Count);
        }
    }
    sealed class MappedListAdapter<T> : ObjectListAdapter<T>, IMappedList {
        readonly IMappedList inner;
        public MappedListAdapter(IMappedList inner) : base(inner) { this.inner = inner; }
        public IList<int> Map { get { return inner.Map; } set { inner.Map = value; } }
    }
}
