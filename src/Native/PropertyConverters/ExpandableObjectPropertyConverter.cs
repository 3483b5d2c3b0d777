/*
 * Passes values of T through unchanged in both directions while keeping ExpandableObjectConverter
 * behaviour, so the grid can still list T's sub-properties.
 */
using System.ComponentModel;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.PropertyConverters {
	class ExpandableObjectPropertyConverter<T> : ExpandableObjectConverter, IXRPropertyConverter {
		System.Type IXRPropertyConverter.PropertyType { get { return typeof(T); } }
		System.Type IXRPropertyConverter.VirtualPropertyType { get { return typeof(T); } }
		object IXRPropertyConverter.Convert(object value, object owner) { return value; }
		object IXRPropertyConverter.ConvertBack(object value, object owner) { return value; }
	}
}
