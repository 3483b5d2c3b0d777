/*
 * Defines markup-extension keys for looking up report designer theme resources: typed keys built
 * on ThemeKeyExtensionBase, and keys identified by a Type, a string or a parameter flag, whose
 * Equals and GetHashCode decide which resource a key matches.
 */
using DevExpress.Xpf.Utils.Themes;
using System;
namespace DevExpress.Xpf.Reports.UserDesigner.Themes {
    public class ReportDesignerThemeKeyExtension : ThemeKeyExtensionBase<ReportDesignerThemeKeys> {
    }
    public class ContextMenuTemplateKeyExtension : ThemeKeyExtensionGeneric {
        readonly Type type;
        public ContextMenuTemplateKeyExtension(Type type) {
            this.type = type;
        }
        public override object ProvideValue(IServiceProvider serviceProvider) {
            // Returning the extension itself makes the instance the resource key, so keys built
            // for the same Type compare equal and find the same resource.
            return this;
        }
        public override bool Equals(object obj) {
            var other = obj as ContextMenuTemplateKeyExtension;
            if(other == null) return false;
            return type.Equals(other.type);
        }
        public override int GetHashCode() {
            return base.GetHashCode() ^ type.GetHashCode();
        }
    }
    public class PropertyGridEditorThemeKeyExtension : ThemeKeyExtensionGeneric {
        readonly string key;
        public PropertyGridEditorThemeKeyExtension(string key) {
            // A null or empty key is rejected, because both equality and hashing rely on it.
            DevExpress.Utils.Guard.ArgumentIsNotNullOrEmpty(key, "key");
            this.key = key;
        }
        public override bool Equals(object obj) {
            var other = obj as PropertyGridEditorThemeKeyExtension;
            return other != null && other.key.Equals(key);
        }
        public override int GetHashCode() {
            return base.GetHashCode() ^ key.GetHashCode();
        }
    }
    public class ReportDesignerFieldListThemeKeyExtension :  ThemeKeyExtensionBase<DevExpress.Data.Browsing.Design.TypeSpecifics> {
        public bool IsParameter { get; set; }
        public override bool Equals(object obj) {
            var t = obj as ReportDesignerFieldListThemeKeyExtension;
            // Two keys match only when the IsParameter flag and the base comparison both agree, so
            // parameter and non-parameter entries of the same kind resolve to separate resources.
            return t != null && IsParameter == t.IsParameter && base.Equals(obj);
        }
        public override int GetHashCode() {
            return IsParameter.GetHashCode() ^ base.GetHashCode();
        }
    }
    public class ReportDesignerParameterEditorKindThemeKeyExtension : ThemeKeyExtensionBase<ParameterEditorKind> {
    }
    public class ChartDesignerThemeKeysExtension : ThemeKeyExtensionBase<ChartDesignerThemeKeys> {
    }
}
