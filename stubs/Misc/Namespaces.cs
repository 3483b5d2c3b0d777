// Plain stand-in for the framework's small namespaces (Internal, Office, Entity, CodeParser, ExpressionEditor), written from the library's calls.
namespace DevExpress.Internal { internal static class NamespaceAnchor { } }
namespace DevExpress.Office.History { internal static class NamespaceAnchor { } }
namespace DevExpress.Office.Model { internal static class NamespaceAnchor { } }
namespace DevExpress.Entity.ProjectModel { internal static class NamespaceAnchor { } }
namespace DevExpress.CodeParser { internal static class NamespaceAnchor { } }
namespace DevExpress.ExpressionEditor.Variables { internal static class NamespaceAnchor { } }
