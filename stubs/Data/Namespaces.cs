// Plain stand-in for the framework's data namespaces, written from the library's calls.
namespace DevExpress.Data { internal static class NamespaceAnchor { } }
namespace DevExpress.Data.Browsing { internal static class NamespaceAnchor { } }
namespace DevExpress.Data.Browsing.Design { internal static class NamespaceAnchor { } }
namespace DevExpress.Data.ChartDataSources { internal static class NamespaceAnchor { } }
namespace DevExpress.Data.Controls.ExpressionEditor { internal static class NamespaceAnchor { } }
namespace DevExpress.Data.Details { internal static class NamespaceAnchor { } }
namespace DevExpress.Data.Diagram.Native { internal static class NamespaceAnchor { } }
namespace DevExpress.Data.ExpressionEditor { internal static class NamespaceAnchor { } }
namespace DevExpress.Data.Filtering { internal static class NamespaceAnchor { } }
namespace DevExpress.Data.Filtering.Exceptions { internal static class NamespaceAnchor { } }
namespace DevExpress.Data.Internal { internal static class NamespaceAnchor { } }
namespace DevExpress.Data.Linq.Helpers { internal static class NamespaceAnchor { } }
namespace DevExpress.Data.Native { internal static class NamespaceAnchor { } }
namespace DevExpress.Data.TreeList { internal static class NamespaceAnchor { } }
namespace DevExpress.Data.Utils { internal static class NamespaceAnchor { } }
namespace DevExpress.Data.WizardFramework { internal static class NamespaceAnchor { } }
