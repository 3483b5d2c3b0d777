/*
 * Gives the chart designer a layers host whose controller derives from the plain
 * LayersHostController rather than the XR controller. It therefore does not get the XR viewport
 * scale or scroll margin, and it reports a zero display offset.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
    using DevExpress.Diagram.Core;
    using DevExpress.Diagram.Core.Native;
    using DevExpress.Xpf.Diagram.Native;
    using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
    using System.Windows;

    public class ChartDesignerLayersHost : XRLayersHost {
        /// <summary>
        /// XRLayersHost's sealed CreateController calls this hook, so the controller built here
        /// replaces the XR one.
        /// </summary>
        protected internal override LayersHostController CreateControllerCore() {
            return new ChartDesignerLayersHostController(this);
        }
        protected class ChartDesignerLayersHostController : LayersHostController {
            public ChartDesignerLayersHostController(ILayersHost layerHost)
                : base(layerHost) {
            }
            protected override Point GetDisplayOffset() {
                return new Point(0, 0);
            }
        }
    }
}
