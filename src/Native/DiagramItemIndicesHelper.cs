/*
 * Takes a snapshot of the index maps of mapped containers in a diagram item tree and applies it
 * again later. Store walks the tree depth-first and keys each container's map by its path relative
 * to the root. Restore walks the same tree, writes back every map whose path it finds and then
 * resets that container's collection. Because paths are relative, the tree shape must match
 * between the two calls.
 */
using System.Collections.Generic;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	internal static class DiagramItemIndicesHelper {
		internal static IDictionary<DiagramItemFinderPath, IList<int>> Store(IDiagramItem item) {
			var indexMap = new Dictionary<DiagramItemFinderPath, IList<int>>();
			Store(item, item, indexMap);
			return indexMap;
		}
		static void Store(IDiagramItem rootItem, IDiagramItem item, IDictionary<DiagramItemFinderPath, IList<int>> indexMap) {
			var mappedContainer = item as IMappedContainer;
			if(mappedContainer != null) {
				// The root gets index 0, so paths are relative to the item passed to Store or
				// Restore.
				DiagramItemFinderPath itemPath = DiagramItemFinderPath.Create(item, x => x == rootItem ? (int?)0 : null);
				// A path already recorded is skipped together with its whole subtree, so the first
				// occurrence wins.
				if(indexMap.ContainsKey(itemPath))
					return;
				// A container without a mapped list is not recorded, but its nested items are
				// still visited.
				if(mappedContainer.MappedList != null)
					indexMap.Add(itemPath, mappedContainer.MappedList.Map);
			}
			foreach(IDiagramItem nestedItem in item.NestedItems)
				Store(rootItem, nestedItem, indexMap);
		}

		internal static void Restore(IDiagramItem item, IDictionary<DiagramItemFinderPath, IList<int>> indexMap) {
			Restore(item, item, indexMap);
		}
		static void Restore(IDiagramItem rootItem, IDiagramItem item, IDictionary<DiagramItemFinderPath, IList<int>> indexMap) {
			var mappedContainer = item as IMappedContainer;
			if(mappedContainer != null) {
				DiagramItemFinderPath itemPath = DiagramItemFinderPath.Create(item, x => x == rootItem ? (int?)0 : null);
				IList<int> map;
				if(indexMap.TryGetValue(itemPath, out map)) {
					mappedContainer.MappedList.Map = map;
					// The reset runs after the map is assigned, so the collection is refreshed
					// against the restored map.
					mappedContainer.Collection.Reset();
				}
			}
			foreach(IDiagramItem nestedItem in item.NestedItems)
				Restore(rootItem, nestedItem, indexMap);
		}
	}
}
