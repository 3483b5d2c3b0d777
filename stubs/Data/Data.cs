// Plain stand-in for the framework's data types (DevExpress.Data, DevExpress.Data.Filtering), written from the library's calls.
namespace DevExpress.Data {
    public interface IParameter { string Name { get; set; } System.Type Type { get; set; } object Value { get; set; } }
    public static class MailMergeFieldInfo { public static string WrapColumnInfoInBrackets(string columnInfo, string displayName) { return "[" + columnInfo + "]"; } }
    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
}
namespace DevExpress.Data.Filtering {
    public abstract class CriteriaOperator {
        /// <summary>
        /// Keeps the text unparsed and ignores the parameters, unlike DevExpress, which parses it,
        /// fills positional parameters and throws on bad syntax.
        /// </summary>
        public static CriteriaOperator Parse(string criteria, params object[] parameters) { return string.IsNullOrWhiteSpace(criteria) ? null : new CriteriaText(criteria); }
        public static string ToString(CriteriaOperator criteria) { return ReferenceEquals(criteria, null) ? string.Empty : criteria.ToString(); }
        sealed class CriteriaText : CriteriaOperator { readonly string text; public CriteriaText(string text) { this.text = text; } public override string ToString() { return text; } }
    }
}
namespace DevExpress.Data.Utils {
    public static class ServiceProviderExtensions {
        public static T GetService<T>(this System.IServiceProvider provider, DevExpress.Internal.ImportTag tag = null) where T : class { return provider == null ? null : provider.GetService(typeof(T)) as T; }
    }
}
