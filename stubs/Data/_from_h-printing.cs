// Plain stand-in for the framework's data types, written from the library's calls (added by h-printing for the data access stand-ins; owner h-mvvm may fold it in).
namespace DevExpress.Data {
    public interface IParameter { string Name { get; set; } System.Type Type { get; set; } object Value { get; set; } }
}
namespace DevExpress.Data {
    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
}
namespace DevExpress.Data.Filtering {
    public abstract class CriteriaOperator { }
}
