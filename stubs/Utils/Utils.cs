// Plain stand-in for the framework's utility types (DevExpress.Utils), written from the library's calls.
using System;
using System.ComponentModel;

namespace DevExpress.Utils {
    public enum DefaultBoolean { True, False, Default }
    public class FormatInfo { public string FormatString { get; set; } = string.Empty; public FormatType FormatType { get; set; } }
    public enum FormatType { None, Numeric, DateTime, Custom }
    public class OptionsLayoutBase { public static OptionsLayoutBase FullLayout { get; } = new OptionsLayoutBase(); }
    public interface ITransaction {
        void Execute<TRedo, TUndo>(TRedo state, Func<TRedo, TUndo> redo, Func<TUndo, TRedo> undo, object mergeKey = null);
        void Execute(Action<ITransaction> action);
    }
    public struct PointFloat {
        public PointFloat(System.Drawing.PointF point) : this(point.X, point.Y) { }
        public PointFloat(float x, float y) { X = x; Y = y; }
        public float X { get; set; }
        public float Y { get; set; }
        public System.Drawing.PointF ToPointF() { return new System.Drawing.PointF(X, Y); }
        public override string ToString() { return X + ", " + Y; }
    }
    public abstract class ImmutableObject : INotifyPropertyChanged {
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { } remove { } }
    }
    public static class Guard {
        public static void ArgumentNotNull(object value, string name) { if(value == null) throw new ArgumentNullException(name); }
        public static void ArgumentIsNotNullOrEmpty(string value, string name) { if(string.IsNullOrEmpty(value)) throw new ArgumentException("The string can't be null or empty.", name); }
        public static T ArgumentMatchType<T>(object value, string name) { if(!(value is T)) throw new ArgumentException("The argument has a wrong type.", name); return (T)value; }
    }
}
namespace DevExpress.Utils {
    using System.IO;
    using System.Reflection;
    public static class AssemblyHelper {
        public static Stream GetResourceStream(Assembly assembly, string path, bool pathIsFull) {
            string name = path.Replace('/', '.').Replace('\\', '.');
            string found = System.Linq.Enumerable.FirstOrDefault(assembly.GetManifestResourceNames(), x => pathIsFull ? x == name || x.EndsWith("." + name) : x.EndsWith(name));
            return found != null ? assembly.GetManifestResourceStream(found) : GetWpfResourceStream(assembly, path.Replace('\\', '/').ToLowerInvariant(), pathIsFull);
        }
        // WPF resources live in "<assembly>.g.resources", keyed by lower-case paths with '/'.
        static Stream GetWpfResourceStream(Assembly assembly, string path, bool pathIsFull) {
            Stream resources = assembly.GetManifestResourceStream(assembly.GetName().Name + ".g.resources");
            if(resources == null) return null;
            using(var reader = new System.Resources.ResourceReader(resources)) {
                foreach(System.Collections.DictionaryEntry entry in reader) {
                    string key = (string)entry.Key;
                    var stream = entry.Value as Stream;
                    if(stream == null || !(pathIsFull ? key == path : key.EndsWith(path))) continue;
                    var copy = new MemoryStream();
                    stream.CopyTo(copy);
                    copy.Position = 0;
                    return copy;
                }
            }
            return null;
        }
        public static Uri GetResourceUri(Assembly assembly, string path) { return new Uri(string.Format("pack://application:,,,/{0};component/{1}", assembly.GetName().Name, path), UriKind.Absolute); }
    }
    public static class DefaultBooleanExtensions {
        public static bool? ToNullableBoolean(this DefaultBoolean value) { return value == DefaultBoolean.Default ? (bool?)null : value == DefaultBoolean.True; }
        public static DefaultBoolean ToDefaultBoolean(this bool? value) { return value == null ? DefaultBoolean.Default : value.Value ? DefaultBoolean.True : DefaultBoolean.False; }
    }
}
namespace DevExpress.Utils.Design {
    public class CollectionTypeConverter : System.ComponentModel.TypeConverter {
        public static string DisplayName { get { return "(Collection)"; } }
        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
            return destinationType == typeof(string) && value != null ? DisplayName : base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
namespace DevExpress.Utils.Internal {
    public static class FontSizeManager {
        static readonly int[] sizes = { 8, 9, 10, 11, 12, 14, 16, 18, 20, 22, 24, 26, 28, 36, 48, 72 };
        public static int[] GetPredefinedFontSizes() { return (int[])sizes.Clone(); }
    }
}
namespace DevExpress.Utils.Serializing {
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Xml.Linq;
    public class SerializationInfoEventArgs : EventArgs { public SerializationInfoEventArgs(string name, object value) { Name = name; Value = value; } public string Name { get; private set; } public object Value { get; set; } }
    public class PersistentRepository { }
    // Writes an object's layout to XML and reads it back onto another object: each public property that a framework
    // type declares, a settable plain value (text, number, enum, colour, font, type, criteria) as an attribute, a
    // get-only part (options, appearances) as a child element and a get-only list as its items, each with its type.
    public class XmlXtraSerializer {
        static readonly CultureInfo inv = CultureInfo.InvariantCulture;
        public virtual void SerializeObject(object obj, Stream stream, string appName) { SerializeObject(obj, stream, appName, null); }
        public virtual void SerializeObject(object obj, Stream stream, string appName, DevExpress.Utils.OptionsLayoutBase options) {
            new XElement("XtraSerializer", new XAttribute("application", appName ?? string.Empty), Write(obj, "Object", options, true)).Save(stream);
        }
        public virtual void SerializeObject(object obj, string path, string appName, DevExpress.Utils.OptionsLayoutBase options) { using(var stream = File.Create(path)) SerializeObject(obj, stream, appName, options); }
        public virtual void DeserializeObject(object obj, Stream stream, string appName) { DeserializeObject(obj, stream, appName, null); }
        public virtual void DeserializeObject(object obj, Stream stream, string appName, DevExpress.Utils.OptionsLayoutBase options) {
            XElement root;
            try { root = XElement.Load(stream); } catch(System.Xml.XmlException) { return; }
            var element = root.Element("Object");
            if(element != null) Read(element, obj, options, true);
        }
        /// <summary>
        /// Picks a property only by the namespace of the type that declares it and ignores options
        /// and isRoot, unlike the library's serializer, which picks properties marked with its
        /// XtraSerializableProperty attribute. So here any public, readable, non-indexed property
        /// declared on a DevExpress type is written even when unmarked, and one inherited from a
        /// base type in another namespace is not written.
        /// </summary>
        protected virtual bool IsLayoutProperty(PropertyInfo property, DevExpress.Utils.OptionsLayoutBase options, bool isRoot) {
            return property.DeclaringType.Namespace != null && property.DeclaringType.Namespace.StartsWith("DevExpress");
        }
        IEnumerable<PropertyInfo> Properties(object obj, DevExpress.Utils.OptionsLayoutBase options, bool isRoot) {
            return obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.GetIndexParameters().Length == 0 && IsLayoutProperty(p, options, isRoot));
        }
        XElement Write(object obj, string name, DevExpress.Utils.OptionsLayoutBase options, bool isRoot) {
            var element = new XElement(name);
            foreach(var property in Properties(obj, options, isRoot)) {
                object value = property.GetValue(obj, null);
                string text;
                if(value == null) continue;
                if(property.GetSetMethod() != null) {
                    if(TryFormat(value, out text)) element.SetAttributeValue(property.Name, text);
                } else if(property.GetSetMethod(true) == null && value is IList) {
                    element.Add(new XElement(property.Name, ((IList)value).Cast<object>().Where(x => x != null).Select(x => {
                        var item = Write(x, "Item", options, false);
                        item.Add(new XAttribute("type", x.GetType().FullName + ", " + x.GetType().Assembly.GetName().Name));
                        return item;
                    })));
                } else if(property.GetSetMethod(true) == null && !property.PropertyType.IsValueType && !(value is IEnumerable))
                    element.Add(Write(value, property.Name, options, false));
            }
            return element;
        }
        protected void Read(XElement element, object obj, DevExpress.Utils.OptionsLayoutBase options, bool isRoot) {
            var properties = Properties(obj, options, isRoot).ToList();
            foreach(var attribute in element.Attributes()) {
                var property = properties.FirstOrDefault(x => x.Name == attribute.Name.LocalName && x.GetSetMethod() != null);
                object value;
                if(property != null && TryParse(attribute.Value, property.PropertyType, out value)) property.SetValue(obj, value, null);
            }
            foreach(var child in element.Elements()) {
                var property = properties.FirstOrDefault(x => x.Name == child.Name.LocalName && x.GetSetMethod(true) == null);
                object value = property == null ? null : property.GetValue(obj, null);
                if(value is IList) ReadItems((IList)value, child, options);
                else if(value != null) Read(child, value, options, false);
            }
        }
        protected virtual void ReadItems(IList list, XElement element, DevExpress.Utils.OptionsLayoutBase options) {
            list.Clear();
            foreach(var item in element.Elements("Item"))
                AddItem(list, item, options);
        }
        protected void AddItem(IList list, XElement item, DevExpress.Utils.OptionsLayoutBase options) {
            var type = Type.GetType((string)item.Attribute("type") ?? string.Empty, false);
            if(type == null || type.GetConstructor(Type.EmptyTypes) == null) return;
            var created = Activator.CreateInstance(type);
            Read(item, created, options, false);
            list.Add(created);
        }
        static bool TryFormat(object value, out string text) {
            text = null;
            if(value is string || value is decimal || value.GetType().IsPrimitive || value.GetType().IsEnum) text = Convert.ToString(value, inv);
            else if(value is Type) text = ((Type)value).AssemblyQualifiedName;
            else if(value is DevExpress.Data.Filtering.CriteriaOperator) text = value.ToString();
            else {
                var converter = TypeDescriptor.GetConverter(value);
                if(converter.GetType() != typeof(TypeConverter) && !(converter is ExpandableObjectConverter) && converter.CanConvertTo(typeof(string)) && converter.CanConvertFrom(typeof(string)))
                    text = converter.ConvertToInvariantString(value);
            }
            return text != null;
        }
        // A value that doesn't parse is skipped, as a broken file is.
        static bool TryParse(string text, Type type, out object value) {
            try { value = Parse(text, type); return true; } catch(Exception) { value = null; return false; }
        }
        static object Parse(string text, Type type) {
            if(type == typeof(string)) return text;
            if(type.IsEnum) return Enum.Parse(type, text);
            if(type.IsPrimitive || type == typeof(decimal)) return Convert.ChangeType(text, type, inv);
            if(type == typeof(Type)) return Type.GetType(text, false);
            if(type == typeof(DevExpress.Data.Filtering.CriteriaOperator)) return DevExpress.Data.Filtering.CriteriaOperator.Parse(text);
            return TypeDescriptor.GetConverter(type).ConvertFromInvariantString(text);
        }
    }
}
