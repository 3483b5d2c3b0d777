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
            return dataSource == null ? PropertyDescriptorCollection.Empty : System.Windows.Forms.ListBindingHelper.GetListItemProperties(dataSource, dataMember ?? string.Empty, null);
        }
        public PropertyDescriptorCollection GetItemProperties(object dataSource, string dataMember, Predicate<Type> filter) {
            var all = GetListItemProperties(dataSource, dataMember).Cast<PropertyDescriptor>();
            return new PropertyDescriptorCollection((filter == null ? all : all.Where(x => filter(x.PropertyType))).ToArray());
        }
        public void Dispose() { }
    }
    public class DataPair {
        public DataPair(object source, string member) { Source = source; Member = member; }
        public object Source { get; private set; }
        public string Member { get; private set; }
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
    public enum TypeSpecifics { Default, List, ListSource, ListOfParameters, DataMember, Field, String, Integer, Int, Long, Float, Double, Decimal, Bool, Date, DateTime, Guid,
        CalcDefault, CalcString, CalcInteger, CalcInt, CalcLong, CalcFloat, CalcDouble, CalcDecimal, CalcBool, CalcDate, CalcDateTime, CalcGuid }
    public interface IPropertyDescriptor {
        string Name { get; }
        string DisplayName { get; }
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
            public bool IsListType { get { var t = descriptor.PropertyType; return t != typeof(string) && (typeof(IList).IsAssignableFrom(t) || typeof(IListSource).IsAssignableFrom(t) || (typeof(IEnumerable).IsAssignableFrom(t) && t.IsGenericType)); } }
            public bool IsComplex { get { var t = Nullable.GetUnderlyingType(descriptor.PropertyType) ?? descriptor.PropertyType; return !(t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime) || t == typeof(Guid) || t == typeof(TimeSpan) || t == typeof(byte[]) || t == typeof(object)) && !IsListType; } }
        }
    }
}
