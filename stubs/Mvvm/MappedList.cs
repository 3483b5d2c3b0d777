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
        List<int> map;
        public MappedTwoLists(IList first, IList second, Func<object, bool> belongsToFirst) { this.first = first; this.second = second; this.belongsToFirst = belongsToFirst; }
        public IList<int> Map { get { return CurrentMap().ToList(); } set { map = value == null ? null : value.ToList(); } }
        List<int> CurrentMap() {
            if(map == null || map.Count != Count) map = Enumerable.Range(0, Count).ToList();
            return map;
        }
        public override int Count { get { return first.Count + second.Count; } }
        public override object this[int index] {
            get { int i = CurrentMap()[index]; return i < first.Count ? first[i] : second[i - first.Count]; }
            set { int i = CurrentMap()[index]; if(i < first.Count) first[i] = value; else second[i - first.Count] = value; }
        }
        public override void Insert(int index, object value) {
            var current = CurrentMap();
            int inner;
            if(belongsToFirst(value)) first.Insert(inner = Math.Min(index, first.Count), value);
            else {
                int secondIndex = Math.Max(0, Math.Min(index - first.Count, second.Count));
                second.Insert(secondIndex, value);
                inner = first.Count + secondIndex;
            }
            for(int i = 0; i < current.Count; i++) if(current[i] >= inner) current[i]++;
            current.Insert(Math.Min(index, current.Count), inner);
        }
        public override void RemoveAt(int index) {
            var current = CurrentMap();
            int inner = current[index];
            if(inner < first.Count) first.RemoveAt(inner); else second.RemoveAt(inner - first.Count);
            current.RemoveAt(index);
            for(int i = 0; i < current.Count; i++) if(current[i] > inner) current[i]--;
        }
    }
    sealed class MappedListAdapter<T> : ObjectListAdapter<T>, IMappedList {
        readonly IMappedList inner;
        public MappedListAdapter(IMappedList inner) : base(inner) { this.inner = inner; }
        public IList<int> Map { get { return inner.Map; } set { inner.Map = value; } }
    }
}
