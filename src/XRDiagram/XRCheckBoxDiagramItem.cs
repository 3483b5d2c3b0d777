/*
 * Shows an XRCheckBox as a diagram item. The attribute maps the control type to this item and sets
 * its toolbox id, the static constructor overrides the default style key, Icon supplies the
 * explorer image, and the constructor passes true to the base.
 */
using System.Windows.Media;
using DevExpress.Mvvm.UI.Native;
using DevExpress.XtraReports.UI;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.UI;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    [DiagramItem(typeof(XRCheckBox), ToolboxId = ToolboxIds.CONTROLS + 6)]
    public class XRCheckBoxDiagramItem : SimpleXRControlDiagramItem {
        public XRCheckBoxDiagramItem() : base(true) { }
        static XRCheckBoxDiagramItem() {
            DependencyPropertyRegistrator<XRCheckBoxDiagramItem>.New()
                .OverrideDefaultStyleKey();
        }
        public override ImageSource Icon { get { return ReportDesignerImageLoader.GetImageSource("ReportExplorer16x16/XRCheckBox"); } }
    }
}
