// Plain stand-in for the framework's MVVM namespaces, written from the library's calls.
namespace DevExpress.Mvvm { internal static class NamespaceAnchor { } }
namespace DevExpress.Mvvm.DataAnnotations { internal static class NamespaceAnchor { } }
namespace DevExpress.Mvvm.Native { internal static class NamespaceAnchor { } }
namespace DevExpress.Mvvm.NativeInterfaces { internal static class NamespaceAnchor { } }
namespace DevExpress.Mvvm.POCO { internal static class NamespaceAnchor { } }
namespace DevExpress.Mvvm.UI { internal static class NamespaceAnchor { } }
namespace DevExpress.Mvvm.UI.Interactivity { internal static class NamespaceAnchor { } }
namespace DevExpress.Mvvm.UI.Native { internal static class NamespaceAnchor { } }
