/*
 * Defines the base of a tree of chart element nodes, each holding one component, a parent link and
 * an observable child list. The constructor stores the chart diagram item and its diagram, then
 * calls the virtual InitializeChildren, so overrides run before derived constructor bodies.
 * InsertChild passes positions through CoerceIndex and clears IsLoaded during insertion.
 * GetDiagramItem maps a component to its diagram item. DoWithRestoreSelection runs an action with
 * this node's item selected.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Media;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.POCO;
using DevExpress.XtraCharts;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
    public abstract class ChartElementNodeBase {
        internal readonly XRChartDiagramItem ChartDiagramItem;
        readonly ObservableCollection<ChartElementNodeBase> children;
        readonly object component;
        readonly ChartElementNodeBase parent;
        readonly XRDiagramControl xrDiagram;

        /// <summary>
        /// Takes the chart diagram item from the parent, so parent must not be null here.
        /// </summary>
        protected ChartElementNodeBase(ChartElementNodeBase parent, object component)
            : this(parent.ChartDiagramItem, parent, component) {
        }

        internal ChartElementNodeBase(XRChartDiagramItem chartDiagramItem, ChartElementNodeBase parent, object component) {
            this.ChartDiagramItem = chartDiagramItem;
            xrDiagram = XRDiagramItemBase.GetDiagram(this.ChartDiagramItem);
            this.parent = parent;
            this.component = component;
            // The child list must exist before InitializeChildren runs, because overrides fill it
            // through AddChild.
            children = new ObservableCollection<ChartElementNodeBase>();
            InitializeChildren();
        }

        public virtual bool IsCollection { get { return false; } }
        public virtual bool CanDelete { get { return false; } }
        public virtual bool CanChangeVisibility { get { return false; } }
        public virtual bool Visible { get { return true; } }
        /// <summary>
        /// Falls back to an empty string when Component is null.
        /// </summary>
        public virtual string Header { get { return Component.With(x => x.ToString()) ?? string.Empty; } }
        public virtual ImageSource Icon { get { return null; } }
        public virtual bool IsHighlighted { get; set; }
        public virtual bool UseDefaultAddAction { get { return false; } }
        public bool HasData { get { return Data != ChartElementNodeData.None; } }
        public virtual bool HasProperties { get { return true; } }
        public virtual bool HasOptions { get { return true; } }
        internal virtual ChartElementNodeData Data { get { return ChartElementNodeData.None; } }

        public ObservableCollection<ChartElementNodeBase> Children { get { return children; } }
        public object Component { get { return component; } }
        internal ChartElementNodeBase Parent { get { return parent; } }
        /// <summary>
        /// False while the node is being inserted into its parent's Children. ChartStructureControl
        /// ignores a selected node whose IsLoaded is false.
        /// </summary>
        internal bool IsLoaded { get; set; }

        protected virtual void InitializeChildren() {
        }

        public virtual void Add(object item) {
        }

        protected internal virtual void BeforeRemove(IList<IMultiModel> editorModel) {
        }

        public virtual void Remove() {
        }

        /// <summary>
        /// Raises property-change notifications after the subclass changes visibility, so bindings
        /// re-read the node's properties.
        /// </summary>
        public void ChangeVisibility() {
            ChangeVisibilityCore();
            this.RaisePropertiesChanged();
        }

        protected virtual void ChangeVisibilityCore() {
        }

        protected XRDiagramControl XRDiagram { get { return xrDiagram; } }

        /// <summary>
        /// Uses chartComponent, or the node's own component when that argument is null. Chart
        /// elements go through the chart item's ItemFactory, and other IComponent values are looked
        /// up in the root item's factory. A null component or any other type throws
        /// InvalidOperationException.
        /// </summary>
        internal virtual DiagramItem GetDiagramItem(object chartComponent = null) {
            var component = chartComponent ?? this.component;
            if(component == null) throw new InvalidOperationException();
            if(component is ChartElement)
                return ChartDiagramItem.ItemFactory((ChartElement)component);

            if(!(component is IComponent))
                throw new InvalidOperationException();

            var designerHost = XRDiagramItemBase.GetDiagram(this.ChartDiagramItem);
            return designerHost.RootItem.Factory.GetModel((IComponent)component);
        }

        /// <summary>
        /// Replaces the selection with this node's item for the action, then reselects the earlier
        /// primary item. A multi-selection therefore comes back as that single item, and nothing is
        /// restored if the action throws.
        /// </summary>
        internal void DoWithRestoreSelection(Action action) {
            var diagram = ChartDiagramItem.GetDiagram();
            var selection = diagram.PrimarySelection;
            diagram.SelectItem(GetDiagramItem(), ModifySelectionMode.ReplaceSelection);
            action();
            diagram.SelectItem(selection, ModifySelectionMode.ReplaceSelection);
        }

        /// <summary>
        /// Passes Children.Count as the index. Subclass CoerceIndex overrides may turn this into an
        /// earlier slot.
        /// </summary>
        internal void AddChild(ChartElementNodeBase child) {
            InsertChild(child, Children.Count);
        }

        internal void InsertChild(ChartElementNodeBase child, int index) {
            // IsLoaded stays false during Insert, so a selection change raised by the insertion
            // does not push a selection into the diagram.
            child.IsLoaded = false;
            Children.Insert(CoerceIndex(child.Component, index), child);
            child.IsLoaded = true;
        }

        internal virtual int CoerceIndex(object component, int index) {
            return index;
        }

        internal virtual ChartElementNodeBase CreateNode(object component) {
            return null;
        }

        internal virtual ChartElementNodeBase FindNodeToAdd(object component) {
            return null;
        }

        /// <summary>
        /// Discards all current child nodes and builds new ones from the component.
        /// </summary>
        internal void UpdateChildren() {
            Children.Clear();
            InitializeChildren();
        }

        /// <summary>
        /// Searches depth-first, this node first and then the children in order, comparing by
        /// reference. Returns the first match, or null if none matches.
        /// </summary>
        internal virtual ChartElementNodeBase FindNodeByComponent(object component) {
            if(Component == component) return this;
            foreach(var node in Children) {
                var foundNode = node.FindNodeByComponent(component);
                if(foundNode != null) return foundNode;
            }
            return null;
        }
    }
}
