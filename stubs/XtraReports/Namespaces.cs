// Plain stand-in for the framework's report namespaces, written from the library's calls.
namespace DevExpress.XtraReports.Native.Chart { internal static class NamespaceAnchor { } }
namespace DevExpress.XtraReports.Expressions { internal static class NamespaceAnchor { } }
namespace DevExpress.XtraReports.Native.Expressions { internal static class NamespaceAnchor { } }
namespace DevExpress.XtraReports.IntelliSense.CodeAssist { internal static class NamespaceAnchor { } }
namespace DevExpress.XtraReports.Native.Localization { internal static class NamespaceAnchor { } }
namespace DevExpress.XtraReports.Wizards.Runtime { internal static class NamespaceAnchor { } }
namespace DevExpress.XtraReports.Native.SerializationRegisterning { internal static class NamespaceAnchor { } }
namespace DevExpress.XtraReports.Native.Services { internal static class NamespaceAnchor { } }
namespace DevExpress.XtraReports.UserDesigner { internal static class NamespaceAnchor { } }
namespace DevExpress.XtraReports.UserDesigner.Native { internal static class NamespaceAnchor { } }
namespace DevExpress.XtraReports.Wizards3 { internal static class NamespaceAnchor { } }
