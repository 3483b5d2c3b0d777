// Plain stand-in for the framework's chart designer namespaces (DevExpress.XtraCharts.Design*, DevExpress.Charts.Model), written from the library's calls.
namespace DevExpress.XtraCharts.Designer { internal static class NamespaceAnchor { } }
namespace DevExpress.XtraCharts.Designer.Native { internal static class NamespaceAnchor { } }
namespace DevExpress.XtraCharts.Designer.Localization { internal static class NamespaceAnchor { } }
namespace DevExpress.XtraCharts.Design {
	public static class ChartDesignHelper { public static void InitializeDefaultGanttScaleType(DevExpress.XtraCharts.Series series) { if(series != null && series.View is DevExpress.XtraCharts.GanttSeriesView) series.ValueScaleType = DevExpress.XtraCharts.ScaleType.DateTime; } }
}
namespace DevExpress.Charts.Model { internal static class NamespaceAnchor { } }
