/*
 * The palettes of a chart's palette repository as a list, so the property grid can edit them with
 * a collection editor. The list reads and writes the repository itself: palettes are kept by name,
 * in the repository's name order, and adding a palette whose name is taken replaces that palette.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class PaletteCollection : IList<Palette>, IList {
		readonly PaletteRepository repository;
		public PaletteCollection(PaletteRepository repository) {
			Guard.ArgumentNotNull(repository, "repository");
			this.repository = repository;
		}
		public PaletteRepository Repository { get { return repository; } }
		public int Count { get { return repository.Count; } }
		public Palette this[int index] {
			get { return (Palette)repository.GetByIndex(index); }
			set {
				RemoveAt(index);
				Add(value);
			}
		}
		public int IndexOf(Palette item) {
			return item == null ? -1 : repository.IndexOfValue(item);
		}
		public bool Contains(Palette item) {
			return IndexOf(item) >= 0;
		}
		public void Add(Palette item) {
			Guard.ArgumentNotNull(item, "item");
			if(repository.ContainsKey(item.Name))
				repository.Remove(item.Name);
			repository.Add(item.Name, item);
		}
		/// <summary>
		/// The repository orders palettes by name, so the position asked for is not kept.
		/// </summary>
		public void Insert(int index, Palette item) {
			Add(item);
		}
		public bool Remove(Palette item) {
			int index = IndexOf(item);
			if(index < 0)
				return false;
			repository.RemoveAt(index);
			return true;
		}
		public void RemoveAt(int index) {
			repository.RemoveAt(index);
		}
		public void Clear() {
			repository.Clear();
		}
		public void CopyTo(Palette[] array, int arrayIndex) {
			foreach(var palette in this)
				array[arrayIndex++] = palette;
		}
		public IEnumerator<Palette> GetEnumerator() {
			return repository.Values.Cast<Palette>().ToList().GetEnumerator();
		}
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
		bool ICollection<Palette>.IsReadOnly { get { return false; } }
		bool IList.IsReadOnly { get { return false; } }
		bool IList.IsFixedSize { get { return false; } }
		object IList.this[int index] { get { return this[index]; } set { this[index] = (Palette)value; } }
		int IList.Add(object value) { Add((Palette)value); return IndexOf((Palette)value); }
		bool IList.Contains(object value) { return Contains(value as Palette); }
		int IList.IndexOf(object value) { return IndexOf(value as Palette); }
		void IList.Insert(int index, object value) { Insert(index, (Palette)value); }
		void IList.Remove(object value) { Remove(value as Palette); }
		void ICollection.CopyTo(Array array, int index) { foreach(var palette in this) array.SetValue(palette, index++); }
		int ICollection.Count { get { return Count; } }
		bool ICollection.IsSynchronized { get { return false; } }
		object ICollection.SyncRoot { get { return repository.SyncRoot; } }
	}
}
