/*
 * Returns a HierarchicalPath for a given item value, typed as object.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	public interface IHierarchicalPathProvider {
		HierarchicalPath GetItemPath(object itemValue);
	}
}
