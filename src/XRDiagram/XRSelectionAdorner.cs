/*
 * Selection adorner subclass that registers its own default style key. Otherwise it passes the
 * selection handler and the nullable margin straight to the base adorner.
 */
using DevExpress.Diagram.Core;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Diagram;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class XRSelectionAdorner : SelectionAdorner {
        static XRSelectionAdorner() {
            DependencyPropertyRegistrator<XRSelectionAdorner>.New()
                .OverrideDefaultStyleKey();
        }
        public XRSelectionAdorner(DefaultSelectionLayerHandler selectionHandler, double? multipleSelectionMargin) : base(selectionHandler, multipleSelectionMargin) { }
    }
}
