/*
 * Item finder that never finds anything: FindItem always returns null.
 */
using DevExpress.Diagram.Core.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class NullItemFinder<T> : IItemFinder<T> where T : class {
		public T FindItem() {
			return null;
		}
	}
}
