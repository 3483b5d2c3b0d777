// Plain stand-in for the framework's MVVM helper types (DevExpress.Mvvm.Native), written from the library's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.ComponentModel;

namespace DevExpress.Mvvm.Native {
    public static class MayBe {
        public static TR With<TI, TR>(this TI input, Func<TI, TR> evaluator) where TI : class { return input == null ? default(TR) : evaluator(input); }
        public static TR Return<TI, TR>(this TI input, Func<TI, TR> evaluator, Func<TR> fallback) where TI : class { return input != null ? evaluator(input) : fallback != null ? fallback() : default(TR); }
        public static bool ReturnSuccess<TI>(this TI input) where TI : class { return input != null; }
        public static TI If<TI>(this TI input, Func<TI, bool> evaluator) where TI : class { return input != null && evaluator(input) ? input : null; }
        public static TI IfNot<TI>(this TI input, Func<TI, bool> evaluator) where TI : class { return input != null && !evaluator(input) ? input : null; }
        public static TI Do<TI>(this TI input, Action<TI> action) where TI : class { if(input != null) action(input); return input; }
    }
    public static class LinqExtensions {
        public static IEnumerable<T> Yield<T>(this T item) { yield return item; }
        public static T[] YieldToArray<T>(this T item) { return new[] { item }; }
        public static IEnumerable<T> YieldIfNotNull<T>(this T item) { if(item != null) yield return item; }
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action) { foreach(T item in source) action(item); }
        public static void ForEach<T>(this IEnumerable<T> source, Action<T, int> action) { int i = 0; foreach(T item in source) action(item, i++); }
        public static IEnumerable<T> Flatten<T>(this IEnumerable<T> source, Func<T, IEnumerable<T>> getItems) {
            var stack = new Stack<IEnumerator<T>>();
            var e = source.GetEnumerator();
            try {
                while(true) {
                    if(e.MoveNext()) {
                        T item = e.Current; yield return item;
                        var children = getItems(item); if(children == null) continue;
                        stack.Push(e); e = children.GetEnumerator();
                    } else if(stack.Count > 0) { e.Dispose(); e = stack.Pop(); } else break;
                }
            } finally { e.Dispose(); while(stack.Count > 0) stack.Pop().Dispose(); }
        }
        public static IEnumerable<T> Unfold<T>(this T start, Func<T, T> next, Func<T, bool> stop) { for(T item = start; !stop(item); item = next(item)) yield return item; }
        public static int IndexOf<T>(this IEnumerable<T> source, Func<T, bool> predicate) { int i = 0; foreach(T item in source) { if(predicate(item)) return i; i++; } return -1; }
        public static IEnumerable<T> InsertDelimiter<T>(this IEnumerable<T> source, T delimiter) { bool first = true; foreach(T item in source) { if(!first) yield return delimiter; first = false; yield return item; } }
        public static Func<T> Memoize<T>(this Func<T> getValue) { bool done = false; T value = default(T); return () => { if(!done) { value = getValue(); done = true; } return value; }; }
    }
    public static class ExpressionHelper {
        public static string GetPropertyName(LambdaExpression expression) {
            Expression body = expression.Body;
            if(body is UnaryExpression) body = ((UnaryExpression)body).Operand;
            var member = body as MemberExpression;
            if(member == null) throw new ArgumentException("expression");
            return member.Member.Name;
        }
        public static string GetPropertyName<T>(Expression<Func<T>> expression) { return GetPropertyName((LambdaExpression)expression); }
        public static string GetPropertyName<T, TProperty>(Expression<Func<T, TProperty>> expression) { return GetPropertyName((LambdaExpression)expression); }
        public static PropertyInfo GetArgumentPropertyStrict<T, TResult>(Expression<Func<T, TResult>> expression) { return (PropertyInfo)((MemberExpression)(expression.Body is UnaryExpression ? ((UnaryExpression)expression.Body).Operand : expression.Body)).Member; }
        public static System.ComponentModel.PropertyDescriptor GetProperty<T, TProperty>(Expression<Func<T, TProperty>> expression) { return System.ComponentModel.TypeDescriptor.GetProperties(typeof(T))[GetPropertyName(expression)]; }
        public static MethodInfo GetMethod(LambdaExpression expression) { return ((MethodCallExpression)expression.Body).Method; }
    }
    public static class DelegateCommandFactory {
        public static DelegateCommand Create(Action execute) { return new DelegateCommand(execute); }
        public static DelegateCommand Create(Action execute, bool useCommandManager) { return new DelegateCommand(execute, null, useCommandManager); }
        public static DelegateCommand Create(Action execute, Func<bool> canExecute) { return new DelegateCommand(execute, canExecute); }
        public static DelegateCommand Create(Action execute, Func<bool> canExecute, bool useCommandManager) { return new DelegateCommand(execute, canExecute, useCommandManager); }
        public static DelegateCommand<T> Create<T>(Action<T> execute) { return new DelegateCommand<T>(execute); }
        public static DelegateCommand<T> Create<T>(Action<T> execute, bool useCommandManager) { return new DelegateCommand<T>(execute, null, useCommandManager); }
        public static DelegateCommand<T> Create<T>(Action<T> execute, Func<T, bool> canExecute) { return new DelegateCommand<T>(execute, canExecute); }
        public static DelegateCommand<T> Create<T>(Action<T> execute, Func<T, bool> canExecute, bool useCommandManager) { return new DelegateCommand<T>(execute, canExecute, useCommandManager); }
    }
    public interface IMappedList : IList { IList<int> Map { get; set; } }
    public static class DictionaryExtensions {
        public static TValue GetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue = default(TValue)) { TValue value; return dictionary.TryGetValue(key, out value) ? value : defaultValue; }
        public static TValue GetOrAdd<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, Func<TValue> createValue) { TValue value; if(!dictionary.TryGetValue(key, out value)) dictionary.Add(key, value = createValue()); return value; }
    }
    public static class TypeExtensions { public static Assembly GetAssembly(this Type type) { return type.Assembly; } }
    public static class IDataErrorInfoHelper {
        public static bool HasErrors(IDataErrorInfo owner, int deep = 2) {
            if(owner == null) return false;
            if(!string.IsNullOrEmpty(owner.Error)) return true;
            foreach(PropertyDescriptor p in TypeDescriptor.GetProperties(owner)) {
                if(!string.IsNullOrEmpty(owner[p.Name])) return true;
                if(deep > 1 && HasErrors(p.GetValue(owner) as IDataErrorInfo, deep - 1)) return true;
            }
            return false;
        }
    }
    public static class GuardHelper { public static void ArgumentNotNull(object value, string name) { if(value == null) throw new ArgumentNullException(name); } }
    public static class EmptyArray<T> { public static readonly T[] Instance = new T[0]; }
    public static class ListAdapter<T> {
        public static IList<T> FromObjectList(IList list) { return new ObjectListAdapter(list); }
        public static IList<T> FromObject(Func<T> getItem, Action<T> setItem, Func<bool> canSet = null) { return new ObjectListAdapter(new SingleItemList(() => getItem(), x => setItem((T)x))); }
        public static IList<T> FromTwoLists<T1, T2>(IList<T1> first, IList<T2> second, Func<T, bool> belongsToFirst = null) where T1 : T where T2 : T {
            return new MappedListAdapter<T>(new MappedTwoLists(new ObjectListAdapter<T1>(first), new ObjectListAdapter<T2>(second), belongsToFirst == null ? (Func<object, bool>)(x => x is T1) : x => belongsToFirst((T)x)));
        }
        public static IList<T> FromUnsortedList(IList<T> list, Func<T, int> getIndex) { return new ObjectListAdapter(new SortedView(new ObjectListAdapter<T>(list), x => getIndex((T)x))); }
        class ObjectListAdapter : ObjectListAdapter<T> { public ObjectListAdapter(IList list) : base(list) { } }
    }
    class ObjectListAdapter<T> : IList<T>, IList {
        readonly IList inner;
        public ObjectListAdapter(IList inner) { this.inner = inner; }
        public ObjectListAdapter(IList<T> inner) { this.inner = inner as IList ?? new GenericList(inner); }
        public T this[int index] { get { return (T)inner[index]; } set { inner[index] = value; } }
        object IList.this[int index] { get { return inner[index]; } set { inner[index] = value; } }
        public int Count { get { return inner.Count; } }
        public bool IsReadOnly { get { return inner.IsReadOnly; } }
        bool IList.IsFixedSize { get { return inner.IsFixedSize; } }
        object ICollection.SyncRoot { get { return inner.SyncRoot; } }
        bool ICollection.IsSynchronized { get { return false; } }
        public void Add(T item) { inner.Add(item); }
        int IList.Add(object value) { return inner.Add(value); }
        public void Clear() { inner.Clear(); }
        public bool Contains(T item) { return inner.Contains(item); }
        bool IList.Contains(object value) { return inner.Contains(value); }
        public void CopyTo(T[] array, int arrayIndex) { foreach(T item in this) array[arrayIndex++] = item; }
        void ICollection.CopyTo(Array array, int index) { inner.CopyTo(array, index); }
        public IEnumerator<T> GetEnumerator() { foreach(object item in inner) yield return (T)item; }
        IEnumerator IEnumerable.GetEnumerator() { return inner.GetEnumerator(); }
        public int IndexOf(T item) { return inner.IndexOf(item); }
        int IList.IndexOf(object value) { return inner.IndexOf(value); }
        public void Insert(int index, T item) { inner.Insert(index, item); }
        void IList.Insert(int index, object value) { inner.Insert(index, value); }
        public bool Remove(T item) { int i = inner.IndexOf(item); if(i < 0) return false; inner.RemoveAt(i); return true; }
        void IList.Remove(object value) { inner.Remove(value); }
        public void RemoveAt(int index) { inner.RemoveAt(index); }
        // A list that is only an IList<T>: calls pass through to it, so edits reach it.
        sealed class GenericList : ListBase {
            readonly IList<T> list;
            public GenericList(IList<T> list) { this.list = list; }
            public override int Count { get { return list.Count; } }
            public override object this[int index] { get { return list[index]; } set { list[index] = (T)value; } }
            public override void Insert(int index, object value) { list.Insert(index, (T)value); }
            public override void RemoveAt(int index) { list.RemoveAt(index); }
        }
    }
    abstract class ListBase : IList {
        public abstract int Count { get; }
        public abstract object this[int index] { get; set; }
        public abstract void Insert(int index, object value);
        public abstract void RemoveAt(int index);
        public bool IsReadOnly { get { return false; } }
        public bool IsFixedSize { get { return false; } }
        public object SyncRoot { get { return this; } }
        public bool IsSynchronized { get { return false; } }
        public int Add(object value) { Insert(Count, value); return Count - 1; }
        public void Clear() { while(Count > 0) RemoveAt(Count - 1); }
        public bool Contains(object value) { return IndexOf(value) >= 0; }
        public int IndexOf(object value) { int i = 0; foreach(object item in this) { if(Equals(item, value)) return i; i++; } return -1; }
        public void Remove(object value) { int i = IndexOf(value); if(i >= 0) RemoveAt(i); }
        public void CopyTo(Array array, int index) { foreach(object item in this) array.SetValue(item, index++); }
        public virtual IEnumerator GetEnumerator() { for(int i = 0; i < Count; i++) yield return this[i]; }
    }
    class SingleItemList : ListBase {
        readonly Func<object> get; readonly Action<object> set;
        public SingleItemList(Func<object> get, Action<object> set) { this.get = get; this.set = set; }
        public override int Count { get { return get() == null ? 0 : 1; } }
        public override object this[int index] { get { if(index != 0 || Count == 0) throw new ArgumentOutOfRangeException("index"); return get(); } set { set(value); } }
        public override void Insert(int index, object value) { set(value); }
        public override void RemoveAt(int index) { set(null); }
    }
    class SortedView : ListBase {
        readonly IList inner; readonly Func<object, int> getIndex;
        public SortedView(IList inner, Func<object, int> getIndex) { this.inner = inner; this.getIndex = getIndex; }
        List<object> Sorted { get { return inner.Cast<object>().Select((x, i) => new { x, i }).OrderBy(p => getIndex(p.x)).ThenBy(p => p.i).Select(p => p.x).ToList(); } }
        public override int Count { get { return inner.Count; } }
        public override object this[int index] { get { return Sorted[index]; } set { inner[inner.IndexOf(Sorted[index])] = value; } }
        public override void Insert(int index, object value) { inner.Add(value); }
        public override void RemoveAt(int index) { inner.Remove(Sorted[index]); }
        public override IEnumerator GetEnumerator() { return Sorted.GetEnumerator(); }
    }
    public class Observable<T> {
        T value;
        public Observable(T value = default(T)) { this.value = value; }
        public event Action ValueChanged;
        public T Value { get { return value; } set { if(EqualityComparer<T>.Default.Equals(this.value, value)) return; this.value = value; ValueChanged?.Invoke(); } }
    }
    public interface IAttributeBuilderInternal<TBuilder> {
        TBuilder AddOrReplaceAttribute<TAttribute>(TAttribute attribute) where TAttribute : Attribute;
        TBuilder AddOrModifyAttribute<TAttribute>(Action<TAttribute> setAttributeValue) where TAttribute : Attribute, new();
    }
}
