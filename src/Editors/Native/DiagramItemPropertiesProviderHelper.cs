/*
 * Returns the main component behind a multi-item selection model, cast to TRoot; the model's
 * properties provider must be a PropertiesProvider<IDiagramItem, TCollection> or the cast throws.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
	using DevExpress.Diagram.Core;
	using DevExpress.Diagram.Core.Native;

	public static class DiagramItemPropertiesProviderHelper<TRoot, TCollection> where TRoot : IDiagramItem {
		public static TRoot GetMainComponent(IMultiModel item) {
			return (TRoot)((PropertiesProvider<IDiagramItem, TCollection>)item.PropertiesProvider).MainComponent;
		}
	}
}
