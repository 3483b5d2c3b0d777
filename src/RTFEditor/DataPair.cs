/*
 * A data source with a member path of it, as the rich-text editor's field insertion takes fields.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.RTFEditor {
	public class DataPair {
		public DataPair(object source, string member) {
			Source = source;
			Member = member;
		}
		public object Source { get; private set; }
		public string Member { get; private set; }
		public override string ToString() {
			return Member;
		}
	}
}
