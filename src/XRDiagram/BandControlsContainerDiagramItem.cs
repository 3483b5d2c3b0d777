/*
 * Represents a band's inner controls container as a diagram item that cannot be selected. Its
 * children are the container's OwnerControls. Changes to that collection go to the owning band
 * item's report explorer list, while this item's own explorer list starts empty. Its controller
 * skips the header adorner. When given a parent, the controller binds the band height two-way to
 * the owning band item's layout, and detaching clears that binding.
 */
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.ReportExplorer;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout;
using DevExpress.XtraReports.UI;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class BandControlsContainerDiagramItem : SubBandDiagramItem {
        internal BandDiagramItem OwnerBandItem {
            // The owning band is the controller's parent item, cast with as. The result is null
            // while the item has no parent or the parent is not a BandDiagramItem.
            get { return Controller.ParentItem as BandDiagramItem; }
        }
        static BandControlsContainerDiagramItem() {
            // Changes the default of CanSelect to false for every instance of this type.
            DependencyPropertyRegistrator<BandControlsContainerDiagramItem>.New()
                .OverrideMetadata(DiagramItem.CanSelectProperty, false);
        }
        protected override void OnAttachItem() {
        }
        protected override ObservableCollection<IReportExplorerItem> InitializeReportExplorerItems() {
            return new ObservableCollection<IReportExplorerItem>();
        }
        protected override void InitializeCore() {
            base.InitializeCore();
        }
        protected override void OnComponentsCollectionChanged(NotifyCollectionChangedEventArgs e) {
            // Forwards the change to the owning band item's explorer items, because this item's
            // own list is created empty.
            OwnerBandItem.UpdateReportExplorerItems(e);
        }
        protected override XRDiagramItemControllerBase CreateXRItemController() {
            return new BandControlsContainerController(this);
        }
        public BandControlsContainer/*!*/ XRObject {
            get { return (BandControlsContainer)base.XRObject; }
        }
        protected override IList<XRControl> GetComponentCollection() {
            return ListAdapter<XRControl>.FromObjectList(XRObject.OwnerControls);
        }
        protected override void OnChildLocationChanged(object sender, ChangeEventArgs e) {
            // Finds the child diagram item whose XRObject raised the change. Changes from objects
            // that are not among Components are ignored.
            var item = Components.FirstOrDefault(x => x.XRObject == sender);
            if(item != null)
                MoveReportExplorerItem(item);
        }
        protected class BandControlsContainerController : SubBandController {
            protected new BandControlsContainerDiagramItem Item { get { return (BandControlsContainerDiagramItem)base.Item; } }
            public BandControlsContainerController(SubBandDiagramItem item) : base(item) { }
            protected override bool NeedToCreateHeaderAdorner() {
                return false;
            }
            
            internal override void SetParent(DevExpress.Diagram.Core.IDiagramItem owner) {
                base.SetParent(owner);
                // Uses the owning band item's LayoutProperties as the source. TwoWay mode means a
                // height change on either side updates the other.
                if(owner != null)
                    BindingOperations.SetBinding(Item.LayoutProperties, BandLayoutProperties.BandHeightFProperty, new Binding("BandHeightF") { Source = Item.OwnerBandItem.LayoutProperties, Mode = BindingMode.TwoWay });
                else
                    BindingOperations.ClearBinding(Item.LayoutProperties, BandLayoutProperties.BandHeightFProperty);
            }
        }
    }
}
