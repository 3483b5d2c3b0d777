/*
 * Shows a list-typed property in the grid as a generic IList of TItem through a ListAdapter, in
 * one direction only. As text it shows the shared collection display name.
 */
using System.ComponentModel;
using System.Collections;
using System;
using System.Collections.Generic;
using DevExpress.Data.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Utils.Design;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.PropertyConverters {
	public class XRCollectionPropertyConverter<TOwner, TItem> : TypeConverter, IXRPropertyConverter where TOwner :IList {
		public Type PropertyType { get { return typeof(TOwner); } }
		public Type VirtualPropertyType { get { return typeof(IList<TItem>); } }
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
			return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
		}
		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
			if(destinationType == typeof(string)) {
				return CollectionTypeConverter.DisplayName;
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
		public object Convert(object value, object owner) {
			// The cast throws unless value is a TOwner; the adapter is built over that list.
			return ListAdapter<TItem>.FromObjectList((TOwner)value);
		}
		public object ConvertBack(object value, object owner) {
			// A whole list cannot be written back through this converter.
			throw new NotSupportedException();
		}
	}
}
