/*
 * Adapts the report's own contents-level collection to the generic IList interface so designer
 * code can treat the levels as an ordinary list. Every member forwards to the wrapped collection,
 * which holds all the state; the wrapper keeps no copy. Most members are explicit interface
 * implementations, so callers reach them only through IList or ICollection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native {
	public class XRTableOfContentsLevelCollection: IList<XRTableOfContentsLevel> {
		readonly DevExpress.XtraReports.UI.XRTableOfContentsLevelCollection collection;
		public XRTableOfContentsLevelCollection(DevExpress.XtraReports.UI.XRTableOfContentsLevelCollection collection) {
			this.collection = collection;
		}
		/// <summary>
		/// Reading returns the wrapped collection's level at that index. Assigning by index throws
		/// NotSupportedException, so to replace a level, remove it and then call Insert.
		/// </summary>
		XRTableOfContentsLevel IList<XRTableOfContentsLevel>.this[int index] {
			get {
				return this.collection[index];
			}
			set {
				throw new NotSupportedException();
			}
		}
		int ICollection<XRTableOfContentsLevel>.Count {
			get { return this.collection.Count; }
		}
		bool ICollection<XRTableOfContentsLevel>.IsReadOnly {
			get { return ((IList)this.collection).IsReadOnly; }
		}
		void ICollection<XRTableOfContentsLevel>.Add(XRTableOfContentsLevel item) {
			AddCore(item);
		}
		void ICollection<XRTableOfContentsLevel>.Clear() {
			this.collection.Clear();
		}
		bool ICollection<XRTableOfContentsLevel>.Contains(XRTableOfContentsLevel item) {
			return this.collection.Contains(item);
		}
		/// <summary>
		/// Count is read once, and the indexer copies each level into the array. The array must
		/// have room for Count items starting at arrayIndex.
		/// </summary>
		void ICollection<XRTableOfContentsLevel>.CopyTo(XRTableOfContentsLevel[] array, int arrayIndex) {
			var count = this.collection.Count;
			for(var i = 0; i < count; i++)
				array[arrayIndex + i] = ((IList<XRTableOfContentsLevel>)this)[i];
		}
		IEnumerator IEnumerable.GetEnumerator() {
			return ((System.Collections.IEnumerable)this.collection).GetEnumerator();
		}
		IEnumerator<XRTableOfContentsLevel> IEnumerable<XRTableOfContentsLevel>.GetEnumerator() {
			return ((System.Collections.Generic.IEnumerable<XRTableOfContentsLevel>)this.collection).GetEnumerator();
		}
		int IList<XRTableOfContentsLevel>.IndexOf(XRTableOfContentsLevel item) {
			return this.collection.IndexOf(item);
		}
		/// <summary>
		/// Insert is the only public member; reaching every other operation needs a cast to the
		/// interface.
		/// </summary>
		public void Insert(int index, XRTableOfContentsLevel item) {
			this.collection.Insert(index, item);
		}
		bool ICollection<XRTableOfContentsLevel>.Remove(XRTableOfContentsLevel item) {
			if(!this.collection.Contains(item))
				return false;
			RemoveCore(item);
			return true;
		}
		/// <summary>
		/// RemoveAt finds the level at the index and removes that object through RemoveCore, so
		/// removal by index and removal by item take the same route.
		/// </summary>
		void IList<XRTableOfContentsLevel>.RemoveAt(int index) {
			RemoveCore(this.collection[index]);
		}
		void AddCore(XRTableOfContentsLevel item) {
			this.collection.Add(item);
		}
		/// <summary>
		/// Takes the base level type but casts it to XRTableOfContentsLevel, so passing any other
		/// subtype throws InvalidCastException before anything is removed.
		/// </summary>
		void RemoveCore(XRTableOfContentsLevelBase item) {
			this.collection.Remove((XRTableOfContentsLevel)item);
		}
	}
}
