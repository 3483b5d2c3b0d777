/*
 * Provides the control that decorates one diagram item in the report designer, keeping that item
 * in a dependency property so its template can bind to it. ShowBorders and ShowBindingIcon are
 * read from attached values on the item each time they are requested, and they raise no change
 * notice.
 */
using System.Windows.Controls;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Diagram;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class XRAdorner : Control {
        public static readonly System.Windows.DependencyProperty DiagramItemProperty;
        static XRAdorner() {
            var typeRegistrator = DependencyPropertyRegistrator<XRAdorner>.New();
            // The default is null; the constructor sets the item.
            typeRegistrator.Register(d => d.DiagramItem, out DiagramItemProperty, (DiagramItem)null);
            typeRegistrator.OverrideDefaultStyleKey();
        }
        public XRAdorner(DiagramItem item) {
            // This asks the adorner layer to round this element's bounds.
            AdornerLayer.SetForceBoundsRounding(this, true);
            DiagramItem = item;
        }
        public DiagramItem DiagramItem {
            get { return (DiagramItem)GetValue(DiagramItemProperty); }
            set { SetValue(DiagramItemProperty, value); }
        }
        public bool ShowBorders { get { return XRDiagramItemBase.GetShowBorders(DiagramItem); } }
        public bool ShowBindingIcon { get { return XRDiagramItemBase.GetShowBindingIcon(DiagramItem); } }
    }
}
