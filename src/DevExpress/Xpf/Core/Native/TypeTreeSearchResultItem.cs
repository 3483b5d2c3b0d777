/*
 * Immutable result of a lookup by Type, holding the matched type, its value and the IsNearest
 * flag, all fixed at construction.
 */
using System;
namespace DevExpress.Xpf.Core.Native {
	public class TypeTreeSearchResultItem<TValue> {
		public TypeTreeSearchResultItem(Type type, TValue value, bool isNearest) {
			Type = type;
			Value = value;
			IsNearest = isNearest;
		}
		public Type Type { get; private set; }
		public TValue Value { get; private set; }
		public bool IsNearest { get; private set; }
	}
}
