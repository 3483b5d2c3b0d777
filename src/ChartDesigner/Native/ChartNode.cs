/*
 * Acts as the root of the chart designer tree for an XRChart. It builds the top-level children and
 * keeps the tree in step with the chart diagram item's NestedItems collection. For an added item,
 * it finds the node owning the item's chart element and asks that node which collection node
 * should receive it. It then creates the node there and inserts it. A removed item is searched for
 * from the root and detached from its parent. A Reset only raises property changes, and any other
 * action throws. IsLoaded is set only after the subscription is in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;
using System.Collections.Specialized;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;
using System.Windows.Media;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.Xpf.Diagram;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
    [POCOViewModel]
    public class ChartNode : ChartElementNodeBase {
        public static ChartNode Create(XRChartDiagramItem chartDiagramItem) {
            return ViewModelSource.Create(() => new ChartNode(chartDiagramItem));
        }
        protected ChartNode(XRChartDiagramItem chartDiagramItem)
            : base(chartDiagramItem, null, chartDiagramItem.XRObject) {
            // Subscribed in the constructor, so changes to nested items are tracked for the life
            // of this node.
            chartDiagramItem.Subscribe(x => x.NestedItems,
               e => {
                   switch(e.Action) {
                       case NotifyCollectionChangedAction.Add:
                           foreach(XRObjectDiagramItem item in e.NewItems) {
                               // Owner lookup comes first because only the owning node knows which
                               // of its collection children takes this kind of element. A null
                               // target from FindNodeToAdd skips the item.
                               ChartElementNodeBase ownerNode = FindOwnerNode((ChartElement)item.XRObject);
                               ChartElementNodeBase parentNode = ownerNode.FindNodeToAdd(item.XRObject);
                               if(parentNode == null) continue;

                               ChartElementNodeBase node = parentNode.CreateNode(item.XRObject);
                               // Every item in one notification is inserted at the same
                               // NewStartingIndex.
                               parentNode.InsertChild(node, e.NewStartingIndex);
                           }
                           // Change notification for this node is raised once per batch, after all
                           // items are handled.
                           this.RaisePropertiesChanged();
                           break;
                       case NotifyCollectionChangedAction.Remove:
                           foreach(XRObjectDiagramItem item in e.OldItems) {
                               // The search starts from the root via this.Yield(), so an item is
                               // found at any depth. Items with no node are skipped.
                               ChartElementNodeBase node = ChartStructureHelper.FindNodeByComponent(this.Yield(), item.XRObject);
                               if(node == null) continue;
                               node.Parent.Children.Remove(node);
                           }
                           this.RaisePropertiesChanged();
                           break;
                       case NotifyCollectionChangedAction.Reset:
                           this.RaisePropertiesChanged();
                           break;
                       // Replace and Move actions end up here and throw InvalidOperationException.
                       default: 
                            throw new InvalidOperationException();
                   }
               });
            IsLoaded = true;
        }
        public XtraReports.UI.XRChart Component {
            get {
                return (XtraReports.UI.XRChart)base.Component;
            }
        }
        public override string Header {
            get { return ReportDesignerLocalizer.GetString(ReportDesignerStringId.ChartDesigner_Tree_Chart); }
        }
        public override ImageSource Icon {
            get { return ReportDesignerImageLoader.GetImageSource(@"ChartDesigner/Chart"); }
        }
        internal override ChartElementNodeData Data {
            get { return ChartElementNodeData.DataSource; } 
        }
        protected override void InitializeChildren() {
            AddChild(ChartSeriesCollectionNode.Create(this));
            // The diagram node is added only when the chart already has a diagram. A diagram that
            // appears later arrives through FindNodeToAdd, CreateNode and CoerceIndex below.
            if(ChartDiagramItem.XRObject.Diagram != null) {
                AddChild(ChartDiagramNode.Create(this));
            }
            AddChild(ChartDefaultLegendNode.Create(this));
            AddChild(ChartLegendCollectionNode.Create(this));
            AddChild(ChartTitleCollectionNode.Create(this));
            AddChild(ChartAnnotationCollectionNode.Create(this));
        }
        internal override ChartElementNodeBase FindNodeToAdd(object component) {
            if(component is Series) return Children.First(x => x is ChartSeriesCollectionNode);
            if(component is Legend) return Children.First(x => x is ChartLegendCollectionNode);
            if(component is Title) return Children.First(x => x is ChartTitleCollectionNode);
            if(component is Annotation) return Children.First(x => x is ChartAnnotationCollectionNode);
            // A diagram is placed directly under this root node, not in a collection.
            if(component is DevExpress.XtraCharts.Diagram) return this;
            return base.FindNodeToAdd(component);
        }
        /// <summary>
        /// For the first child that is not the element itself, the whole tree is searched for the
        /// element. If it is absent, the IOwnedElement owner chain is climbed until some ancestor
        /// is found in the tree. A null owner returns this root. For example, if a new pane's owner
        /// is the diagram, the search finds the ChartDiagramNode. With no children at all, the
        /// result is null.
        /// </summary>
        ChartElementNodeBase FindOwnerNode(ChartElement chartElement) {
            foreach(var childNode in Children) {
                if(childNode.Component == chartElement) return childNode;
                ChartElementNodeBase node = ChartStructureHelper.FindNodeByComponent(this.Yield(), chartElement);
                if(node != null) return node;
                var owner = ((IOwnedElement)chartElement).Owner;
                if(owner == null) return this;
                node = FindOwnerNode((ChartElement)owner);
                if(node != null) return node;
            }
            return null;
        }
        internal override ChartElementNodeBase CreateNode(object component) {
            // The new diagram node reads the chart's current Diagram, not the passed component.
            if(component is DevExpress.XtraCharts.Diagram) return ChartDiagramNode.Create(this);
            else return base.CreateNode(component);
        }
        /// <summary>
        /// A diagram is placed right after the series collection node, whatever index was
        /// requested. For example, with the series collection at position 0, the diagram goes to
        /// index 1, the same place InitializeChildren gives it.
        /// </summary>
        internal override int CoerceIndex(object component, int index) {
            if(component is DevExpress.XtraCharts.Diagram) {
                var backgroundImageNode = Children.First(x => x is ChartSeriesCollectionNode);
                return Children.IndexOf(backgroundImageNode) + 1;
            }
            return base.CoerceIndex(component, index);
        }
    }
}
