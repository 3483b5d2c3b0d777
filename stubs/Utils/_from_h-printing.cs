// Plain stand-in for the framework's utility types, written from the library's calls (added by h-printing for the pivot grid stand-ins; owner h-mvvm may fold it in).
namespace DevExpress.Utils {
    public enum DefaultBoolean { True, False, Default }
    public class FormatInfo { public string FormatString { get; set; } = string.Empty; public FormatType FormatType { get; set; } }
    public enum FormatType { None, Numeric, DateTime, Custom }
    public class OptionsLayoutBase { public static OptionsLayoutBase FullLayout { get; } = new OptionsLayoutBase(); }
}
namespace DevExpress.Utils.Serializing {
    public class XmlXtraSerializer {
        public virtual void SerializeObject(object obj, System.IO.Stream stream, string appName) { }
        public virtual void SerializeObject(object obj, System.IO.Stream stream, string appName, DevExpress.Utils.OptionsLayoutBase options) { }
        public virtual void SerializeObject(object obj, string path, string appName, DevExpress.Utils.OptionsLayoutBase options) { }
        public virtual void DeserializeObject(object obj, System.IO.Stream stream, string appName) { }
        public virtual void DeserializeObject(object obj, System.IO.Stream stream, string appName, DevExpress.Utils.OptionsLayoutBase options) { }
    }
}
