// Plain stand-in for the framework's types (DevExpress.Xpf.Utils, DevExpress.Xpf.Utils.Themes), written from the library's calls.
using System;
using System.Reflection;
using System.Windows;

namespace DevExpress.Xpf.Utils.Themes {
    public abstract class ThemeKeyExtensionBase : ResourceKey {
        public string ThemeName { get; set; }
        public override Assembly Assembly { get { return GetType().Assembly; } }
        public override bool Equals(object obj) { var other = obj as ThemeKeyExtensionBase; return other != null && other.GetType() == GetType() && other.ThemeName == ThemeName; }
        public override int GetHashCode() { return GetType().GetHashCode() ^ (ThemeName ?? string.Empty).GetHashCode(); }
    }
    public class ThemeKeyExtensionBase<T> : ThemeKeyExtensionBase {
        public T ResourceKey { get; set; }
        public override bool Equals(object obj) { var other = obj as ThemeKeyExtensionBase<T>; return other != null && base.Equals(obj) && Equals(other.ResourceKey, ResourceKey); }
        public override int GetHashCode() { return base.GetHashCode() ^ (ResourceKey == null ? 0 : ResourceKey.GetHashCode()); }
        public override string ToString() { return GetType().Name + ":" + ResourceKey; }
    }
    public class ThemeKeyExtensionGeneric : ThemeKeyExtensionBase { }
}
