// Plain stand-in for the framework's chart types (DevExpress.XtraCharts), written from the library's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using DevExpress.XtraCharts.Native;

namespace DevExpress.XtraCharts {
	public abstract class ChartElement : IOwnedElement, IHitTest, ICloneable {
		internal ChartElement owner;
		public object Tag { get; set; }
		IOwnedElement IOwnedElement.Owner { get { return owner; } }
		IChartContainer IOwnedElement.ChartContainer { get { Chart chart = CommonUtils.FindOwnerChart(this); return chart != null ? chart.Container : null; } }
		protected virtual ChartElement CreateObjectForClone() { return (ChartElement)MemberwiseClone(); }
		public virtual object Clone() {
			ChartElement clone = CreateObjectForClone();
			clone.owner = null;
			for(Type type = GetType(); type != typeof(ChartElement); type = type.BaseType)
				foreach(FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = field.GetValue(this);
					ChartElement element = value as ChartElement;
					ChartCollectionBase collection = value as ChartCollectionBase;
					if(element != null && (field.IsInitOnly || element.owner == this || element.owner == null && field.Name.EndsWith("k__BackingField"))) field.SetValue(clone, clone.Own((ChartElement)element.Clone()));
					else if(collection != null && collection.Owner == this) field.SetValue(clone, collection.CloneFor(clone));
					else if(value is Array) field.SetValue(clone, ((Array)value).Clone());
				}
			return clone;
		}
		public virtual void Assign(ChartElement obj) { if(obj != null) Tag = obj.Tag; }
		internal T Own<T>(T element) where T : ChartElement { if(element != null) element.owner = this; return element; }
	}
	public abstract class ChartElementNamed : ChartElement, INamedElement {
		string name = string.Empty;
		protected ChartElementNamed() { }
		protected ChartElementNamed(string name) { this.name = name ?? string.Empty; }
		public string Name { get { return name; } set { name = value ?? string.Empty; } }
		protected virtual string NamePrefix { get { return GetType().Name + " "; } }
		string INamedElement.NamePrefix { get { return NamePrefix; } }
		public override string ToString() { return name; }
	}
	public abstract class ChartCollectionBase : IList {
		List<object> items = new List<object>();
		protected ChartCollectionBase() { }
		protected ChartCollectionBase(ChartElement owner) { Owner = owner; }
		public ChartElement Owner { get; internal set; }
		public int Count { get { return items.Count; } }
		protected IList InnerList { get { return items; } }
		protected object GetItem(int index) { return items[index]; }
		protected virtual void OnCloned() { }
		internal ChartCollectionBase CloneFor(ChartElement owner) {
			ChartCollectionBase clone = (ChartCollectionBase)MemberwiseClone();
			clone.items = new List<object>();
			clone.Owner = owner;
			clone.OnCloned();
			foreach(object item in items) clone.InsertCore(clone.items.Count, item is ChartElement ? ((ChartElement)item).Clone() : item);
			return clone;
		}
		protected int AddCore(object item) { InsertCore(items.Count, item); return items.Count - 1; }
		protected virtual bool OwnsItems { get { return true; } }
		protected void InsertCore(int index, object item) { items.Insert(index, item); ChartElement element = item as ChartElement; if(element != null && OwnsItems) element.owner = Owner; OnInserted(item); }
		protected virtual void OnInserted(object item) { }
		protected virtual void OnRemoved(object item) { }
		protected void AddRangeCore(IEnumerable range) { foreach(object item in range) AddCore(item); }
		public bool Contains(object item) { return items.Contains(item); }
		public int IndexOf(object item) { return items.IndexOf(item); }
		public void Remove(object item) { int index = items.IndexOf(item); if(index >= 0) RemoveAt(index); }
		public void RemoveAt(int index) { object item = items[index]; ChartElement element = item as ChartElement; items.RemoveAt(index); if(element != null && OwnsItems && element.owner == Owner) element.owner = null; OnRemoved(item); }
		public void Clear() { for(int i = items.Count - 1; i >= 0; i--) RemoveAt(i); }
		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
		object IList.this[int index] { get { return items[index]; } set { RemoveAt(index); InsertCore(index, value); } }
		int IList.Add(object value) { return AddCore(value); }
		void IList.Insert(int index, object value) { InsertCore(index, value); }
		bool IList.IsFixedSize { get { return false; } }
		bool IList.IsReadOnly { get { return false; } }
		bool ICollection.IsSynchronized { get { return false; } }
		object ICollection.SyncRoot { get { return items; } }
		void ICollection.CopyTo(Array array, int index) { ((ICollection)items).CopyTo(array, index); }
	}
	public abstract class ChartElementNamedCollection : ChartCollectionBase {
		protected ChartElementNamedCollection() { }
		protected ChartElementNamedCollection(ChartElement owner) : base(owner) { }
		protected virtual string NamePrefix { get { return string.Empty; } }
		public string GenerateName() { return GenerateName(NamePrefix); }
		public string GenerateName(string prefix) {
			HashSet<string> names = new HashSet<string>(this.OfType<ChartElementNamed>().Select(x => x.Name));
			for(int i = 1; ; i++) if(!names.Contains(prefix + i)) return prefix + i;
		}
		public ChartElementNamed GetElementByName(string name) { return this.OfType<ChartElementNamed>().FirstOrDefault(x => x.Name == name); }
	}
	public class ChartElementCollection<T> : ChartCollectionBase, IEnumerable<T> where T : class {
		public ChartElementCollection() { }
		public ChartElementCollection(ChartElement owner) : base(owner) { }
		public T this[int index] { get { return (T)GetItem(index); } }
		public int Add(T item) { return AddCore(item); }
		public void Insert(int index, T item) { InsertCore(index, item); }
		public void AddRange(T[] items) { AddRangeCore(items); }
		IEnumerator<T> IEnumerable<T>.GetEnumerator() { return InnerList.Cast<T>().GetEnumerator(); }
	}
	public class ChartElementNamedCollection<T> : ChartElementNamedCollection, IEnumerable<T> where T : ChartElementNamed {
		readonly string prefix;
		public ChartElementNamedCollection(ChartElement owner, string prefix) : base(owner) { this.prefix = prefix; }
		protected override string NamePrefix { get { return prefix; } }
		public T this[int index] { get { return (T)GetItem(index); } }
		public T this[string name] { get { return (T)GetElementByName(name); } }
		public int Add(T item) { return AddCore(item); }
		public void Insert(int index, T item) { InsertCore(index, item); }
		public void AddRange(T[] items) { AddRangeCore(items); }
		IEnumerator<T> IEnumerable<T>.GetEnumerator() { return InnerList.Cast<T>().GetEnumerator(); }
	}
	public class PivotGridDataSourceOptions : ChartElement { public bool AutoBindingSettingsEnabled { get; set; } = true; }
	public delegate void HotTrackEventHandler(object sender, HotTrackEventArgs e);
	public class HotTrackEventArgs : EventArgs { public HotTrackEventArgs(object obj) { Object = obj; } public object Object { get; private set; } }
	/// <summary>
	/// These chart texts, print options and templates have no members in this stub, unlike the
	/// library's, where the empty-chart and small-chart texts carry their text and font.
	/// </summary>
	public class ChartOptionsPrint : ChartElement { }
	public class EmptyChartText : ChartElement { }
	public class SmallChartText : ChartElement { }
	public class SeriesNameTemplate : ChartElement { }
	public enum ScaleType { Qualitative, Numerical, DateTime, Auto }
	public enum SortingMode { None, Ascending, Descending }
	public enum SeriesPointKey { Argument, Value_1, Value_2, Value_3, Value_4 }
	public enum ChartImageType { Metafile, Bitmap }
	public enum ResolveOverlappingMode { None, Default }
	public class ChartTitleCollection : ChartElementCollection<ChartTitle> { public ChartTitleCollection(ChartElement owner) : base(owner) { } }
	/// <summary>
	/// Shadows, fill styles, background images, line styles and indents carry no settings here,
	/// unlike the library's, where a shadow has its visibility and color and indents have their
	/// left, top, right and bottom sides.
	/// </summary>
	public class Shadow : ChartElement { }
	public class FillStyleBase : ChartElement { }
	public class RectangleFillStyle : FillStyleBase { }
	public class PolygonFillStyle : FillStyleBase { }
	public class FillStyle3D : FillStyleBase { }
	public class PolygonFillStyle3D : FillStyle3D { }
	public class RectangleFillStyle3D : FillStyle3D { }
	public class BackgroundImage : ChartElement { }
	public class BorderBase : ChartElement { public DevExpress.Utils.DefaultBoolean Visibility { get; set; } public Color Color { get; set; } public int Thickness { get; set; } }
	public class RectangularBorder : BorderBase { }
	public class CustomBorder : BorderBase { }
	public class SideBySideBarBorder : RectangularBorder { }
	public class LineStyle : ChartElement { }
	public class RectangleIndents : ChartElement { }
}
