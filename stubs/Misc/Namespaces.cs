// Plain stand-in for the framework's small namespaces (Internal, Office, Entity, CodeParser, ExpressionEditor), written from the library's calls.
namespace DevExpress.Internal { internal static class NamespaceAnchor { } }
namespace DevExpress.Office.History { internal static class NamespaceAnchor { } }
namespace DevExpress.Office.Model { internal static class NamespaceAnchor { } }
namespace DevExpress.Entity.ProjectModel { internal static class NamespaceAnchor { } }
namespace DevExpress.CodeParser { internal static class NamespaceAnchor { } }
namespace DevExpress.ExpressionEditor.Variables { internal static class NamespaceAnchor { } }
namespace DevExpress.Internal {
    using System;
    using System.Linq.Expressions;
    public static class ExpressionHelper {
        public static string GetPropertyName<T, TProperty>(Expression<Func<T, TProperty>> expression) { return DevExpress.Mvvm.Native.ExpressionHelper.GetPropertyName(expression); }
        public static System.ComponentModel.PropertyDescriptor GetProperty<T, TProperty>(Expression<Func<T, TProperty>> expression) { return DevExpress.Mvvm.Native.ExpressionHelper.GetProperty(expression); }
    }
}
// Namespaces outside DevExpress that the library's files import by `using` and take no type from.
namespace AppClipboard { internal static class NamespaceAnchor { } }
namespace ClipboardFormatBinding { internal static class NamespaceAnchor { } }
namespace System.Windows.Data.Native { internal static class NamespaceAnchor { } }
