/*
 * Shows an XRLine as a diagram item. It passes false to the base constructor, overrides the
 * default style key so the item is styled by its own type, and supplies its report explorer icon.
 */
using System.Windows.Media;
using DevExpress.Mvvm.UI.Native;
using DevExpress.XtraReports.UI;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.UI;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    [DiagramItem(typeof(XRLine), ToolboxId = ToolboxIds.CONTROLS + 2)]
    public class XRLineDiagramItem : SimpleXRControlDiagramItem {
        public XRLineDiagramItem() : base(false) { }
        static XRLineDiagramItem() {
            DependencyPropertyRegistrator<XRLineDiagramItem>.New()
                .OverrideDefaultStyleKey();
        }
        public override ImageSource Icon { get { return ReportDesignerImageLoader.GetImageSource("ReportExplorer16x16/XRLine"); } }
    }
}
