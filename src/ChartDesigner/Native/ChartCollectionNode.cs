/*
 * Provides a tree node for a collection of chart elements. It adds new items through the diagram's
 * editable collection model and keeps child nodes ordered by their diagram positions. Add selects
 * the chart item and gets the editable collection while the parent component is briefly selected.
 * It then opens an edit session, names and wraps the element, commits, and selects the new diagram
 * item. Child nodes are built from the collection's elements, and CoerceIndex turns an
 * owner-collection index into a slot among the child nodes.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using DevExpress.Diagram.Core;
    using DevExpress.Diagram.Core.Native;
    using DevExpress.Utils;
    using DevExpress.Xpf.Diagram;
    using DevExpress.Xpf.Diagram.Native;
    using DevExpress.XtraCharts;

    public abstract class ChartCollectionNode<T> : ChartElementNodeBase, IChartCollectionNode where T : ChartElement {
        protected ChartCollectionNode(ChartElementNodeBase parent, object collection)
            : base(parent, collection) {
        }

        public override bool IsCollection { get { return true; } }
        public override bool UseDefaultAddAction { get { return true; } }

        /// <summary>
        /// The chart item is selected first, replacing any earlier selection. The new diagram item
        /// is selected only after the edit is committed.
        /// </summary>
        public override void Add(object item) {
            Guard.ArgumentMatchType<T>(item, "item");
            var chartDiagramDiagram = ChartDiagramItem.GetDiagram();
            chartDiagramDiagram.SelectItem(ChartDiagramItem, ModifySelectionMode.ReplaceSelection);
            var editableCollection = GetEditableCollection();
            // This cast throws InvalidCastException if the editable collection returned for this
            // node is not this CollectionModel type.
            var editableCollectionModel = (CollectionModel<IDiagramItem, IList<DiagramItem>, DiagramItem>)editableCollection;
            var editor = editableCollectionModel.BeginEdit(null);
            // An item that is not a T, including null, gives null from the as-cast, so
            // CreateCollectionItem supplies the element instead.
            var chartDiagramItem = item as T ?? CreateCollectionItem();
            GenerateName(chartDiagramItem);
            var diagramItem = ChartDiagramItem.ItemFactory(chartDiagramItem);
            editor.Model.Add(diagramItem);
            editor.Commit();
            chartDiagramDiagram.SelectItem(diagramItem, ModifySelectionMode.ReplaceSelection);
        }
        protected abstract object GetEditableCollectionCore();
        /// <summary>
        /// Briefly makes the parent component's diagram item the selection so that
        /// GetEditableCollectionCore runs against it, then reselects the earlier primary selection.
        /// If the core call throws, that selection is not restored.
        /// </summary>
        public virtual object GetEditableCollection() {
            var currentSelection = XRDiagram.PrimarySelection;
            XRDiagram.SelectItem(GetDiagramItem(Parent.Component), ModifySelectionMode.ReplaceSelection);
            var res = GetEditableCollectionCore();
            XRDiagram.SelectItem(currentSelection, ModifySelectionMode.ReplaceSelection);
            return res;
        }
        protected override void InitializeChildren() {
            // Cast throws InvalidCastException as soon as enumeration reaches an element that is
            // not a T.
            var collection = ((IEnumerable)Component).Cast<T>();
            foreach(var item in collection) {
                AddChild(CreateNode(item));
            }
        }
        /// <summary>
        /// Only ChartElementNamed items get a name. For those, Component must be a
        /// ChartElementNamedCollection or the cast throws.
        /// </summary>
        protected virtual void GenerateName(T item) {
            var chartElementItem = item as ChartElementNamed;
            if(chartElementItem != null) {
                chartElementItem.Name = ((ChartElementNamedCollection)Component).GenerateName();
            }
        }
        protected abstract T CreateCollectionItem();
        internal override ChartElementNodeBase CreateNode(object component) {
            return CreateNode((T)component);
        }
        protected abstract ChartElementNodeBase CreateNode(T component);

        /// <summary>
        /// Gets the owner-collection index of every child whose component is a T, adds the
        /// requested index, sorts the list and returns the index's rank. For example, children at
        /// 1, 4 and 7 with index 5 sort to 1, 4, 5, 7 and give 2. If index equals an existing
        /// entry, IndexOf returns the first match, so 4 gives 1.
        /// </summary>
        internal override int CoerceIndex(object component, int index) {
            var allChildrenIndexes = Children
                .Where(x => x.Component is T)
                .Select(x => x.GetDiagramItem().GetIndexInOwnerCollection())
                .ToList();
            allChildrenIndexes.Add(index);
            allChildrenIndexes.Sort();
            return allChildrenIndexes.IndexOf(index);
        }
    }
    public interface IChartCollectionNode {
        object GetEditableCollection();
    }
}
