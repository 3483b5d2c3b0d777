/*
 * Base proxy descriptor that maps a component of type T to its real component, wraps its converter
 * in NonExpandableConverterWrapper and hides the property from auto-generation. Subclasses
 * customise it by overriding BaseConverter and GetAdditionalAttributes, and both are read again on
 * every Converter or Attributes access.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using static DevExpress.Diagram.Core.Native.ProxyPropertyDescriptor;
using DevExpress.Mvvm.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	class NonExpandablePropertyDescriptor<T> : ProxyPropertyDescriptorCore<T> {
		public NonExpandablePropertyDescriptor(PropertyDescriptor property, Func<T, object> getRealComponent) : base(property, getRealComponent) {
		}
		public override TypeConverter Converter {
			get {
				return new NonExpandableConverterWrapper(BaseConverter);
			}
		}
		public override AttributeCollection Attributes {
			get {
				return GetAttributes();
			} 
		}
		protected virtual TypeConverter BaseConverter {
			get {
				return base.Converter;
			}
		}
		AttributeCollection GetAttributes() {
			Attribute[] toAddAttributes = LinqExtensions.Yield<Attribute>(new DisplayAttribute() { AutoGenerateField = false }).Concat(GetAdditionalAttributes()).ToArray();
			AttributeCollection attributes = AttributeCollection.FromExisting(base.Attributes, toAddAttributes);
			return attributes;
		}
		protected virtual IEnumerable<Attribute> GetAdditionalAttributes() {
			return Enumerable.Empty<Attribute>();
		}
		public override bool Equals(object obj) {
			var other = obj as NonExpandablePropertyDescriptor<T>;
			if(other == null) {
				return false;
			}
			// Name is compared as well as base equality. Two descriptors over the same underlying
			// property but with different names, such as annotation descriptors, therefore stay
			// distinct.
			return base.Equals(obj) && Name.Equals(other.Name);
		}
		public override int GetHashCode() {
			return base.GetHashCode() ^ Name.GetHashCode();
		}
	}
}
