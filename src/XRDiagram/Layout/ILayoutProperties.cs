/*
 * Contract for layout properties that are notified of a DPI change.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout {
    public interface ILayoutProperties {
        void UpdateDpi(float oldDpi, float newDpi);
    }
}
