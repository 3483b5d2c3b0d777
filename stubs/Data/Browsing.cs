// Plain stand-in for the framework's data browsing types (DevExpress.Data.Browsing, DevExpress.Data.Browsing.Design), written from the library's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace DevExpress.Data.Browsing {
    public class DataContext : IDisposable {
        public DataContext() : this(false) { }
        public DataContext(bool suppressListFilling) { SuppressListFilling = suppressListFilling; }
        public bool SuppressListFilling { get; private set; }
        public virtual PropertyDescriptorCollection GetListItemProperties(object dataSource, string dataMember) {
            if(dataSource == null) return PropertyDescriptorCollection.Empty;
            object source = dataSource is IListSource ? ((IListSource)dataSource).GetList() : dataSource;
            var typed = source as ITypedList;
            var accessors = new List<PropertyDescriptor>();
            Type type = typed == null ? GetItemType(source as Type ?? source.GetType()) : null;
            foreach(string part in (dataMember ?? string.Empty).Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries)) {
                var property = GetProperties(typed, accessors, type).Find(part, true);
                if(property == null) return PropertyDescriptorCollection.Empty;
                if(typed != null) accessors.Add(property); else type = GetItemType(property.PropertyType);
            }
            return GetProperties(typed, accessors, type);
        }
        static PropertyDescriptorCollection GetProperties(ITypedList typed, List<PropertyDescriptor> accessors, Type type) {
            return typed != null ? typed.GetItemProperties(accessors.Count == 0 ? null : accessors.ToArray()) : IsSimple(type) ? PropertyDescriptorCollection.Empty : TypeDescriptor.GetProperties(type);
        }
        static bool IsSimple(Type type) {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(Guid) || type == typeof(byte[]);
        }
        static Type GetItemType(Type type) {
            if(type == typeof(string)) return type;
            if(type.IsArray) return type.GetElementType();
            var enumerable = type.GetInterfaces().Concat(new[] { type }).FirstOrDefault(x => x.IsGenericType && x.GetGenericTypeDefinition() == typeof(IEnumerable<>));
            return enumerable != null ? enumerable.GetGenericArguments()[0] : type;
        }
        public PropertyDescriptorCollection GetItemProperties(object dataSource, string dataMember, Predicate<Type> filter) {
            var all = GetListItemProperties(dataSource, dataMember).Cast<PropertyDescriptor>();
            return new PropertyDescriptorCollection((filter == null ? all : all.Where(x => filter(x.PropertyType))).ToArray());
        }
        public void Dispose() { }
    }
    public class ObjectName {
        public ObjectName(string fullName, string displayName) { FullName = fullName; DisplayName = displayName; }
        public string FullName { get; private set; }
        public string DisplayName { get; private set; }
        public override string ToString() { return DisplayName; }
    }
    public class ObjectNameCollection : List<ObjectName> { }
}
namespace DevExpress.Data.Browsing.Design {
    public enum TypeSpecifics { None, Default, List, ListSource, ListOfParameters, DataMember, Field, String, Integer, Int, Long, Float, Double, Decimal, Bool, Date, DateTime, Guid,
        CalcDefault, CalcString, CalcInteger, CalcInt, CalcLong, CalcFloat, CalcDouble, CalcDecimal, CalcBool, CalcDate, CalcDateTime, CalcGuid }
    public interface IPropertyDescriptor {
        string Name { get; }
        string DisplayName { get; }
        Type PropertyType { get; }
        bool IsComplex { get; }
        bool IsListType { get; }
    }
    public class GetPropertiesEventArgs : EventArgs {
        public GetPropertiesEventArgs(IPropertyDescriptor[] properties) { Properties = properties; }
        public IPropertyDescriptor[] Properties { get; private set; }
    }
    public delegate void GetPropertiesEventHandler(object sender, GetPropertiesEventArgs e);
    public interface IPropertiesProvider {
        void GetItemProperties(object dataSource, string dataMember, GetPropertiesEventHandler callback);
        void GetListItemProperties(object dataSource, string dataMember, GetPropertiesEventHandler callback);
    }
    public class PropertiesProvider : IPropertiesProvider, IDisposable {
        readonly DataContext dataContext;
        public PropertiesProvider(DataContext dataContext, object dataSortedPropertiesProvider) { this.dataContext = dataContext; }
        public void GetItemProperties(object dataSource, string dataMember, GetPropertiesEventHandler callback) { GetListItemProperties(dataSource, dataMember, callback); }
        public void GetListItemProperties(object dataSource, string dataMember, GetPropertiesEventHandler callback) {
            var properties = dataContext.GetListItemProperties(dataSource, dataMember).Cast<PropertyDescriptor>().Select(x => (IPropertyDescriptor)new PropertyDescriptorWrapper(x)).ToArray();
            callback(this, new GetPropertiesEventArgs(properties));
        }
        public void Dispose() { dataContext.Dispose(); }
        class PropertyDescriptorWrapper : IPropertyDescriptor {
            readonly PropertyDescriptor descriptor;
            public PropertyDescriptorWrapper(PropertyDescriptor descriptor) { this.descriptor = descriptor; }
            public string Name { get { return descriptor.Name; } }
            public string DisplayName { get { return descriptor.DisplayName; } }
            public Type PropertyType { get { return descriptor.PropertyType; } }
            public bool IsListType { get { var t = descriptor.PropertyType; return t != typeof(string) && (typeof(IList).IsAssignableFrom(t) || typeof(IListSource).IsAssignableFrom(t) || (typeof(IEnumerable).IsAssignableFrom(t) && t.IsGenericType)); } }
            public bool IsComplex { get { var t = Nullable.GetUnderlyingType(descriptor.PropertyType) ?? descriptor.PropertyType; return !(t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime) || t == typeof(Guid) || t == typeof(TimeSpan) || t == typeof(byte[]) || t == typeof(object)) && !IsListType; } }
        }
    }
}
namespace DevExpress.Data.Browsing {
    public static class ListTypeHelper {
        public static bool IsListType(Type type) { return type != null && type != typeof(string) && (typeof(IList).IsAssignableFrom(type) || typeof(IListSource).IsAssignableFrom(type) || typeof(ITypedList).IsAssignableFrom(type)); }
    }
}
namespace DevExpress.Data.Browsing {
    public class DataContextOptions {
        public DataContextOptions(bool suppressListFilling, bool useCalculatedFields) { SuppressListFilling = suppressListFilling; UseCalculatedFields = useCalculatedFields; }
        public bool SuppressListFilling { get; private set; }
        public bool UseCalculatedFields { get; private set; }
    }
}
namespace DevExpress.Data.Browsing.Design {
    public class DesignBinding {
        public DesignBinding() : this(null, string.Empty) { }
        public DesignBinding(object dataSource, string dataMember) { DataSource = dataSource; DataMember = dataMember; }
        public object DataSource { get; private set; }
        public string DataMember { get; private set; }
    }
}
namespace DevExpress.Data {
    public interface IDataContainerBase { object DataSource { get; set; } string DataMember { get; set; } }
}
namespace DevExpress.Data.Browsing {
    public class DataContextUtils {
        readonly DataContext dataContext;
        public DataContextUtils(DataContext dataContext) { this.dataContext = dataContext; }
        public PropertyDescriptor[] GetDisplayedProperties(object dataSource, string dataMember, Predicate<PropertyDescriptor> filter) {
            return dataContext.GetListItemProperties(dataSource, dataMember).Cast<PropertyDescriptor>().Where(x => x.IsBrowsable && (filter == null || filter(x))).ToArray();
        }
    }
}
