// Plain stand-in for the framework's property descriptor helpers (DevExpress.Diagram.Core.Native), written from the library's calls.
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;

namespace DevExpress.Diagram.Core.Native {
    public class PropertyDescriptorWrapper : PropertyDescriptor {
        protected readonly PropertyDescriptor baseDescriptor;
        readonly bool isReadOnly;
        readonly Type componentType, propertyType;
        public PropertyDescriptorWrapper(PropertyDescriptor baseDescriptor) : this(baseDescriptor, baseDescriptor.IsReadOnly) { }
        public PropertyDescriptorWrapper(PropertyDescriptor baseDescriptor, bool isReadOnly) : this(baseDescriptor, baseDescriptor.Attributes.Cast<Attribute>().ToArray(), baseDescriptor.ComponentType, baseDescriptor.Name, baseDescriptor.PropertyType) { this.isReadOnly = isReadOnly; }
        public PropertyDescriptorWrapper(PropertyDescriptor baseDescriptor, Attribute[] attributes) : this(baseDescriptor, attributes, baseDescriptor.ComponentType, baseDescriptor.Name, baseDescriptor.PropertyType) { }
        public PropertyDescriptorWrapper(PropertyDescriptor baseDescriptor, Attribute[] attributes, Type componentType, string name, Type propertyType) : base(name, attributes) {
            this.baseDescriptor = baseDescriptor; this.componentType = componentType; this.propertyType = propertyType; isReadOnly = baseDescriptor.IsReadOnly;
        }
        protected PropertyDescriptor BaseDescriptor { get { return baseDescriptor; } }
        public override Type ComponentType { get { return componentType; } }
        public override Type PropertyType { get { return propertyType; } }
        public override bool IsReadOnly { get { return isReadOnly; } }
        public override TypeConverter Converter { get { return baseDescriptor.Converter; } }
        public override bool CanResetValue(object component) { return baseDescriptor.CanResetValue(component); }
        public override object GetValue(object component) { return baseDescriptor.GetValue(component); }
        public override void ResetValue(object component) { baseDescriptor.ResetValue(component); }
        public override void SetValue(object component, object value) { baseDescriptor.SetValue(component, value); }
        public override bool ShouldSerializeValue(object component) { return baseDescriptor.ShouldSerializeValue(component); }
    }
    public abstract class TypeConverterWrapper : TypeConverter {
        protected abstract TypeConverter BaseConverter { get; }
        protected virtual ITypeDescriptorContext GetWrapperContext(ITypeDescriptorContext context) { return context; }
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) { return BaseConverter.CanConvertFrom(GetWrapperContext(context), sourceType); }
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) { return BaseConverter.CanConvertTo(GetWrapperContext(context), destinationType); }
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) { return BaseConverter.ConvertFrom(GetWrapperContext(context), culture, value); }
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) { return BaseConverter.ConvertTo(GetWrapperContext(context), culture, value, destinationType); }
        public override bool GetPropertiesSupported(ITypeDescriptorContext context) { return BaseConverter.GetPropertiesSupported(GetWrapperContext(context)); }
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes) { return BaseConverter.GetProperties(GetWrapperContext(context), value, attributes); }
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return BaseConverter.GetStandardValuesSupported(GetWrapperContext(context)); }
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return BaseConverter.GetStandardValuesExclusive(GetWrapperContext(context)); }
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) { return BaseConverter.GetStandardValues(GetWrapperContext(context)); }
        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context) { return BaseConverter.GetCreateInstanceSupported(GetWrapperContext(context)); }
        public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues) { return BaseConverter.CreateInstance(GetWrapperContext(context), propertyValues); }
    }
    public class StoreAsCloneableAttribute : Attribute { }
    public class UseCollectionEditorAttribute : Attribute { }
}
namespace DevExpress.Diagram.Core.Native {
    public static class ProxyPropertyDescriptor {
        public static PropertyDescriptor Create<T>(PropertyDescriptor property, Func<T, object> getRealComponent) { return new ProxyPropertyDescriptorCore<T>(property, getRealComponent); }
        public static PropertyDescriptor Create<T, TProperty>(Expression<Func<T, TProperty>> property, Func<T, object> getRealComponent) { return Create(PropertyDescriptorHelper.GetProperty(property), getRealComponent); }
        public class ProxyPropertyDescriptorCore<T> : PropertyDescriptorWrapper {
            public const string EditablePropertyPrefix = "Editable";
            readonly Func<T, object> getRealComponent;
            public ProxyPropertyDescriptorCore(PropertyDescriptor property, Func<T, object> getRealComponent) : base(property) { this.getRealComponent = getRealComponent; }
            protected object GetRealComponent(object component) { return getRealComponent((T)component); }
            public override Type ComponentType { get { return typeof(T); } }
            public override bool CanResetValue(object component) { return base.CanResetValue(GetRealComponent(component)); }
            public override object GetValue(object component) { return base.GetValue(GetRealComponent(component)); }
            public override void ResetValue(object component) { base.ResetValue(GetRealComponent(component)); }
            public override void SetValue(object component, object value) { base.SetValue(GetRealComponent(component), value); }
            public override bool ShouldSerializeValue(object component) { return base.ShouldSerializeValue(GetRealComponent(component)); }
        }
    }
}
