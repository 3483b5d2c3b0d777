/*
 * Sealed control item that passes false to its base.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public sealed class DefaultXRControlDiagramItem : SimpleXRControlDiagramItem {
        public DefaultXRControlDiagramItem() : base(false) { }
    }
}
