// Plain stand-in for the framework's utility namespaces, written from the library's calls.
namespace DevExpress.Utils { internal static class NamespaceAnchor { } }
namespace DevExpress.Utils.About { internal static class NamespaceAnchor { } }
namespace DevExpress.Utils.Async.Internal { internal static class NamespaceAnchor { } }
namespace DevExpress.Utils.Design { internal static class NamespaceAnchor { } }
namespace DevExpress.Utils.Design.CodedUISupport { internal static class NamespaceAnchor { } }
namespace DevExpress.Utils.Extensions { internal static class NamespaceAnchor { } }
namespace DevExpress.Utils.Internal { internal static class NamespaceAnchor { } }
namespace DevExpress.Utils.IoC { internal static class NamespaceAnchor { } }
namespace DevExpress.Utils.Localization { internal static class NamespaceAnchor { } }
namespace DevExpress.Utils.Localization.Internal { internal static class NamespaceAnchor { } }
namespace DevExpress.Utils.Menu { internal static class NamespaceAnchor { } }
namespace DevExpress.Utils.Native { internal static class NamespaceAnchor { } }
namespace DevExpress.Utils.Serializing { internal static class NamespaceAnchor { } }
namespace DevExpress.Utils.Serializing.Helpers { internal static class NamespaceAnchor { } }
namespace DevExpress.Utils.Text { internal static class NamespaceAnchor { } }
