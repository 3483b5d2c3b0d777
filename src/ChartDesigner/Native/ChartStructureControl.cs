/*
 * Shows the structure of the chart being edited as a tree of element nodes and keeps the tree
 * selection and the diagram selection in step. Setting EditingChartDiagramItem builds a fresh root
 * node, subscribes to diagram selection changes and sets SelectedNode from the current primary
 * selection. It also maps hot-tracked chart objects to HotTrackNode. Choosing a non-collection
 * tree node sets SelectedNode, which selects the matching diagram item. A diagram selection maps
 * back to a node through the item's component.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Diagram.Core;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Xpf.Reports.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
    public class ChartStructureControl : Control {
        DiagramControl diagram;
        public static readonly DependencyProperty EditingChartDiagramItemProperty;
        public static readonly DependencyProperty SelectedNodeProperty;
        public static readonly DependencyProperty HotTrackNodeProperty;
        public static readonly DependencyProperty ItemsProperty;
        static readonly DependencyPropertyKey ItemsPropertyKey;
        public static readonly DependencyProperty RootNodeProperty;
        static readonly DependencyPropertyKey RootNodePropertyKey;
        /// <summary>
        /// EditingChartDiagramItem and SelectedNode get change callbacks. Items and RootNode are
        /// read-only, so only this class can set them.
        /// </summary>
        static ChartStructureControl() {
            var registrator = DependencyPropertyRegistrator<ChartStructureControl>.New();
            registrator.Register(d => d.EditingChartDiagramItem, out EditingChartDiagramItemProperty, null, d => d.OnEditingChartDiagramItemChanged());
            registrator.Register(d => d.SelectedNode, out SelectedNodeProperty, null, d => d.OnSelectedNodeChanged());
            registrator.Register(d => d.HotTrackNode, out HotTrackNodeProperty);
            registrator.RegisterReadOnly(d => d.Items, out ItemsPropertyKey, out ItemsProperty);
            registrator.RegisterReadOnly(d => d.RootNode, out RootNodePropertyKey, out RootNodeProperty).OverrideDefaultStyleKey();
        }

        public override void OnApplyTemplate() {
            base.OnApplyTemplate();
            // Without a PART_Tree TreeView, tree clicks are not passed on to SelectedNode.
            var tree = GetTemplateChild("PART_Tree") as TreeView;
            if(tree != null)
                tree.SelectedItemChanged += (s, e) => { if(!(e.NewValue is IChartCollectionNode)) SetCurrentValue(SelectedNodeProperty, e.NewValue); };
        }

        void OnEditingChartDiagramItemChanged() {
            // Clearing the item is ignored, so the previous tree and subscriptions stay in place.
            if(EditingChartDiagramItem == null)
                return;
            this.diagram = EditingChartDiagramItem.GetDiagram();
            FillNodes();
            ConfigureSelectedItem();
            var interactionProvider = EditingChartDiagramItem.XRObject as IChartInteractionProvider;
            // Each non-null assignment adds another subscription here and in
            // ConfigureSelectedItem; this class never removes them. An object that is neither the
            // chart nor a chart element maps to a null diagram item and so a null HotTrackNode.
            interactionProvider.ObjectHotTracked += (s, e) => HotTrackNode = FindNodeByDiagramItem((XRDiagramItem)(object)GetDiagramItem(e.Object));
        }

        void OnSelectedNodeChanged() {
            // Skips a null node and any node that is still being inserted. A component with no
            // diagram item selects nothing.
            if(SelectedNode == null || !SelectedNode.IsLoaded) return;
            GetDiagramItem(SelectedNode.Component)
                .Do(x => diagram.SelectItem(x, ModifySelectionMode.ReplaceSelection));
        }

        void FillNodes() {
            var nodes = new ObservableCollection<ChartElementNodeBase>();
            // Each call builds a new node tree and replaces both RootNode and the single-item
            // Items list.
            RootNode = ChartNode.Create(EditingChartDiagramItem);
            nodes.Add(RootNode);
            Items = nodes;
        }

        void ConfigureSelectedItem() {
            // Maps every later diagram selection change to a node, then applies the current
            // selection once straight away.
            diagram.SelectionChanged += (s, e) => SetSelectedNode((XRDiagramItem)(object)diagram.PrimarySelection);
            SetSelectedNode((XRDiagramItem)(object)diagram.PrimarySelection);
        }

        /// <summary>
        /// A null diagram item keeps the current SelectedNode; otherwise the node found, possibly
        /// null, replaces it. That change selects the node's item in the diagram again, and the
        /// re-entrant SelectionChanged finds the same node, so the inequality check ends the loop.
        /// </summary>
        void SetSelectedNode(XRDiagramItem diagramItem) {
            if(diagramItem == null) return;
            var node = FindNodeByDiagramItem(diagramItem);
            if(node != SelectedNode) {
                SetCurrentValue(SelectedNodeProperty, node);
            }
        }

        /// <summary>
        /// The chart itself maps to the edited chart item and chart elements go through
        /// ItemFactory; anything else gives null.
        /// </summary>
        DiagramItem GetDiagramItem(object component) {
            if(component is XRChart) {
                return EditingChartDiagramItem;
            }

            var chartElement = component as ChartElement;
            if(chartElement == null) return null;

            return EditingChartDiagramItem.ItemFactory(chartElement);
        }

        ChartElementNodeBase FindNodeByDiagramItem(XRDiagramItem diagramItem) {
            if(diagramItem == null) return null;
            // A chart item supplies its XRChartDiagramItem XRObject. If that is null or the item
            // is another kind, the base XRObject is used.
            object component = (diagramItem as XRChartDiagramItem)
                .With(x => x.XRObject) ?? diagramItem.XRObject;
            return ChartStructureHelper.FindNodeByComponent(Items, component);
        }

        public XRChartDiagramItem EditingChartDiagramItem {
            get { return (XRChartDiagramItem)GetValue(EditingChartDiagramItemProperty); }
            set { SetValue(EditingChartDiagramItemProperty, value); }
        }

        public ChartElementNodeBase SelectedNode {
            get { return (ChartElementNodeBase)GetValue(SelectedNodeProperty); }
            set { SetValue(SelectedNodeProperty, value); }
        }

        public ChartElementNodeBase HotTrackNode {
            get { return (ChartElementNodeBase)GetValue(HotTrackNodeProperty); }
            set { SetValue(HotTrackNodeProperty, value); }
        }

        /// <summary>
        /// Callers can only read this list; FillNodes replaces it as a whole.
        /// </summary>
        public ObservableCollection<ChartElementNodeBase> Items {
            get { return (ObservableCollection<ChartElementNodeBase>)GetValue(ItemsProperty); }
            private set { SetValue(ItemsPropertyKey, value); }
        }

        public ChartNode RootNode {
            get { return (ChartNode)GetValue(RootNodeProperty); }
            private set { SetValue(RootNodePropertyKey, value); }
        }
    }
}
