/*
 * Sealed component item with no members of its own.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public sealed class DefaultXRComponentDiagramItem : SimpleXRComponentDiagramItem { }
}
