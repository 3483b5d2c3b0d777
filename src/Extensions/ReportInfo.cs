/*
 * Describes a stored report: a key fixed at construction, an editable name and a read-only flag.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Extensions {
	public class ReportInfo {
		public ReportInfo(string key, bool isReadOnly) {
			Key = key;
			IsReadOnly = isReadOnly;
		}
		public string Key { get; private set; }
		public string Name { get; set; }
		public bool IsReadOnly { get; set; }
	}
}
