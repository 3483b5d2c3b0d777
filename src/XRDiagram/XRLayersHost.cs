/*
 * Defines the report designer's layers host and its default controller. The sealed
 * CreateController routes through the virtual CreateControllerCore, so subclasses can substitute a
 * controller while this override stays fixed. By default the controller reports a viewport scale
 * of 0.5 and takes its scroll margin from the diagram's ScrollMargin.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    using DevExpress.Diagram.Core;
    using DevExpress.Diagram.Core.Native;
    using DevExpress.Mvvm.UI.Native;
    using DevExpress.Xpf.Diagram.Native;
    using System.Windows;

    public class XRLayersHost : LayersHost {
        /// <summary>
        /// Registers the type's own default style key so that a style targeting XRLayersHost
        /// applies to it.
        /// </summary>
        static XRLayersHost() {
            DependencyPropertyRegistrator<XRLayersHost>.New()
                .OverrideDefaultStyleKey();
        }
        protected sealed override LayersHostController CreateController() {
            return CreateControllerCore();
        }
        protected internal virtual LayersHostController CreateControllerCore() {
            return CreateXRLayersHostController();
        }
        XRLayersHostController CreateXRLayersHostController() {
            return new XRLayersHostController(this);
        }
        protected class XRLayersHostController : LayersHostController {
            public XRLayersHostController(ILayersHost layerHost)
                : base(layerHost) {
            }
            /// <summary>
            /// Fixed value that does not depend on the diagram's zoom or size.
            /// </summary>
            protected override double ViewportScale {
                get { return 0.5; }
            }
            protected override ThicknessInfo GetScrollMargin() {
                return Diagram.ScrollMargin;
            }
        }
    }
}
