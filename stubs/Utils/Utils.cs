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
    public class SerializationInfoEventArgs : EventArgs { public SerializationInfoEventArgs(string name, object value) { Name = name; Value = value; } public string Name { get; private set; } public object Value { get; set; } }
    public class PersistentRepository { }
    public class XmlXtraSerializer {
        public virtual void SerializeObject(object obj, System.IO.Stream stream, string appName) { }
        public virtual void SerializeObject(object obj, System.IO.Stream stream, string appName, DevExpress.Utils.OptionsLayoutBase options) { }
        public virtual void SerializeObject(object obj, string path, string appName, DevExpress.Utils.OptionsLayoutBase options) { }
        public virtual void DeserializeObject(object obj, System.IO.Stream stream, string appName) { }
        public virtual void DeserializeObject(object obj, System.IO.Stream stream, string appName, DevExpress.Utils.OptionsLayoutBase options) { }
    }
}
