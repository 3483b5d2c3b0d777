/*
 * Supplies the items source, display, value and child-node member paths, and a hierarchical path
 * provider for a popup tree list.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	public interface IPopupTreeListEditItemsProviderOwner {
		object ItemsSource { get; }
		string DisplayMember { get; }
		string ValueMember { get; }
		string ChildNodesPath { get; }
		IHierarchicalPathProvider HierarchicalPathProvider { get; }
	}
}
