/*
 * Base for report control containers that take part in the diagram's container layout. Through
 * IDiagramContainerBase it reports fixed values: bounds adjustment disables out-of-bounds
 * placement, and the item is never a snap scope. Both setters discard their values. Its controller
 * supplies layout traits built from the item with a ContainerLayoutBehavior.
 */
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.InteractiveLayout;
using DevExpress.Diagram.Core.InteractiveLayout.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public abstract class XRControlDiagramContainer : XRControlDiagramContainerBase, IDiagramContainerBase {
        public XRControlDiagramContainer(bool supportInplaceEditing) : base(supportInplaceEditing) { }

        AdjustBoundaryBehavior IDiagramContainerBase.AdjustBoundsBehavior {
            get { return AdjustBoundaryBehavior.DisableOutOfBounds; }
            set { }
        }
        bool IDiagramContainerBase.IsSnapScope {
            get { return false; }
            set { }
        }
        protected override XRDiagramItemControllerBase CreateXRItemController() {
            return new XRControlDiagramContainerController(this);
        }
        protected class XRControlDiagramContainerController : XRControlDiagramContainerControllerBase {
            public XRControlDiagramContainerController(XRControlDiagramContainer item) : base(item) { }
            public new XRControlDiagramContainer Item { get { return (XRControlDiagramContainer)base.Item; } }
            internal override LayoutTraits GetLayoutTraits() {
                // Traits are created against the IDiagramContainerBase view of this item, so the
                // fixed bounds and snap values above are what the layout reads.
                return LayoutTraits.Create<IDiagramContainerBase>(this.Item, new ContainerLayoutBehavior());
            }
        }
    }
}
