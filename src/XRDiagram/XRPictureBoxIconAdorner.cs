/*
 * Gives the picture box adorner its own default style key, while keeping XRAdorner's item handling
 * and bounds rounding.
 */
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Diagram;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class XRPictureBoxIconAdorner : XRAdorner {
        static XRPictureBoxIconAdorner() {
            var typeRegistrator = DependencyPropertyRegistrator<XRPictureBoxIconAdorner>.New();
            typeRegistrator.OverrideDefaultStyleKey();
        }
        public XRPictureBoxIconAdorner(DiagramItem item) : base(item) { }
    }
}
