// Plain stand-in for the framework's namespaces (printing, pivot grid, data access and small ones), written from the library's calls.
namespace DevExpress.DataAccess.Native.ConnectionParameters { internal static class NamespaceAnchor { } }
namespace DevExpress.DataAccess.Native.Design { internal static class NamespaceAnchor { } }
namespace DevExpress.DataAccess.Wizard.Views { internal static class NamespaceAnchor { } }
namespace DevExpress.PivotGrid.Printing { internal static class NamespaceAnchor { } }
namespace DevExpress.Printing { internal static class NamespaceAnchor { } }
namespace DevExpress.Printing.DocumentEditor { internal static class NamespaceAnchor { } }
namespace DevExpress.Printing.Exports { internal static class NamespaceAnchor { } }
namespace DevExpress.XtraEditors.DXErrorProvider { internal static class NamespaceAnchor { } }
namespace DevExpress.XtraGauges.Core.Base { internal static class NamespaceAnchor { } }
namespace DevExpress.XtraGauges.Core.Model { internal static class NamespaceAnchor { } }
namespace DevExpress.XtraPrinting.Export { internal static class NamespaceAnchor { } }
