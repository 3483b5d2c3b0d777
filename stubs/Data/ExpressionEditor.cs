// Plain stand-in for the framework's expression editor helpers (DevExpress.Data.Controls.ExpressionEditor) and chart data sources, written from the library's calls.
namespace DevExpress.Data.Controls.ExpressionEditor {
    public static class ItemDescriptionHelper {
        public static string FormatDescription(ItemInfoBase item) { return item == null ? null : item.Description; }
    }
}
namespace DevExpress.Data.ChartDataSources {
    public interface IChartDataSource { string SeriesDataMember { get; } string ArgumentDataMember { get; } string ValueDataMember { get; } }
}
