/*
 * Builds property descriptors that keep a wrapped property's metadata but report a value computed
 * by a delegate instead of the stored one. The inner core type can also rename the property and
 * add attributes. The two Create overloads differ in the component they take. One wraps a property
 * of T and is proxied from XRControlDiagramItem to its XRObject. The other wraps a dependency
 * property, takes the diagram item itself and reads T from its XRObject.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    static class EffectiveValuePropertyDescriptor<T> {
        class EffectiveValuePropertyDescriptorCore<TOwner, TProperty> : PropertyDescriptorWrapper {
            readonly string name;
            readonly Attribute[] additionalAttributes;
            readonly Func<TOwner, TProperty> getEffectiveValue;
            public EffectiveValuePropertyDescriptorCore(PropertyDescriptor property, Func<TOwner, TProperty> getEffectiveValue, string name = null, Attribute[] additionalAttributes = null) : base(property) {
                this.name = name;
                this.getEffectiveValue = getEffectiveValue;
                this.additionalAttributes = additionalAttributes;
            }
            public override string Name {
                get { return name ?? base.Name; }
            }
            /// <summary>
            /// AttributeCollection.FromExisting merges the extra attributes into the base ones, and
            /// an extra attribute replaces a base attribute of the same type.
            /// </summary>
            public override AttributeCollection Attributes {
                get {
                    return additionalAttributes == null ? base.Attributes : AttributeCollection.FromExisting(base.Attributes, additionalAttributes);
                }
            }
            /// <summary>
            /// Name is part of equality, so two wrappers of the same property under different names
            /// count as different descriptors. GetHashCode mixes in Name to stay consistent with
            /// this.
            /// </summary>
            public override bool Equals(object obj) {
                var other = obj as EffectiveValuePropertyDescriptorCore<TOwner, TProperty>;
                return other != null && base.Equals(obj) && string.Equals(Name, other.Name, StringComparison.Ordinal);
            }
            public override int GetHashCode() {
                return base.GetHashCode() ^ Name.GetHashCode();
            }
            public override object GetValue(object component) {
                // The component must be a TOwner. The result comes only from the delegate, not
                // from the wrapped property's getter.
                return getEffectiveValue((TOwner)component);
            }
        }
        public static PropertyDescriptor Create<TProperty>(Expression<Func<T, TProperty>> property, Func<T, TProperty> getEffectiveValue)  {
            return XRProxyPropertyDescriptor.Create<XRControlDiagramItem>(new EffectiveValuePropertyDescriptorCore<T, TProperty>(property.GetProperty(), getEffectiveValue), x => x.XRObject);
        }
        public static PropertyDescriptor Create<TProperty>(DependencyPropertyDescriptor property, Func<T, TProperty> getEffectiveValue, string name = null, Attribute[] additionalAttributes = null) {
            // The item's XRObject is cast to T, so the item must wrap an object of that type.
            return new EffectiveValuePropertyDescriptorCore<IXRDiagramItem, TProperty>(
                property,
                item => getEffectiveValue((T)item.XRObject),
                name, 
                additionalAttributes);
        }
    }
}
