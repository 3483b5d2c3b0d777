/*
 * Holds the plain items shown by chart element galleries, plus helpers for the chart structure
 * tree. ChartElementGroup and ChartElementItem are immutable holders; an item's Value is what a
 * gallery passes on when the item is clicked. FindNodeByComponent searches node subtrees for the
 * node that wraps a component. RemoveCollectionItemNode deletes a node's diagram item from its
 * parent's editable collection, between BeginEdit and Commit.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Editors;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
    public class ChartElementGroup {
        readonly string caption;
        readonly IEnumerable<ChartElementItem> items;
        public ChartElementGroup(string caption, IEnumerable<ChartElementItem> items) {
            this.caption = caption;
            this.items = items;
        }
        public string Caption { get { return caption; } }
        public IEnumerable<ChartElementItem> Items { get { return items; } }
    }
    public class ChartElementItem {
        readonly string caption;
        readonly ImageSource icon;
        readonly object value;
        public ChartElementItem(string caption, ImageSource icon, object value) {
            this.caption = caption;
            this.icon = icon;
            this.value = value;
        }
        public string Caption { get { return caption; } }
        public ImageSource Icon { get { return icon; } }
        public object Value { get { return value; } }
    }
    static class ChartStructureHelper {
        /// <summary>
        /// Delegates the subtree search to each node in turn and returns the first match, or null
        /// when none matches. A null component throws instead of being searched for.
        /// </summary>
        internal static ChartElementNodeBase FindNodeByComponent(IEnumerable<ChartElementNodeBase> nodes, object component) {
            Guard.ArgumentNotNull(component, "component");
            foreach (ChartElementNodeBase node in nodes) {
                var result = node.FindNodeByComponent(component);
                if (result != null)
                    return result;
            }
            return null;
        }
        /// <summary>
        /// Expects node.Parent to implement IChartCollectionNode, and its editable collection to be
        /// a collection model of diagram items.
        /// </summary>
        internal static void RemoveCollectionItemNode(ChartElementNodeBase node) {
            var collectionModel = node.ChartDiagramItem;
            var diagram = collectionModel.GetDiagram();
            // Selection is replaced with the owning chart item before the edit and again after the
            // commit.
            diagram.SelectItem(collectionModel, ModifySelectionMode.ReplaceSelection);
            object collection = ((IChartCollectionNode)node.Parent).GetEditableCollection();
            var modelCollection = collection as CollectionModel<IDiagramItem, IList<DiagramItem>, DiagramItem>;
            var collectionEditor = modelCollection.BeginEdit();
            var instance = node.GetDiagramItem(null);
            var models = collectionEditor.Model;
            // BeforeRemove receives the edit's model list while it still contains the node's item.
            node.BeforeRemove(models);
            // Walks backwards so RemoveAt does not shift the indexes still to be visited. Every
            // model wrapping the same instance is removed, not only the first.
            for(int i = models.Count - 1; i >= 0; i--) {
                if(models[i].GetUnderlyingItem() == instance) {
                    models.RemoveAt(i);
                }
            }
            collectionEditor.Commit();
            diagram.SelectItem(collectionModel, ModifySelectionMode.ReplaceSelection);
        }
    }
}
