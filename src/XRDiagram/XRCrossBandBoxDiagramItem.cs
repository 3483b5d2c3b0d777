/*
 * Shows an XRCrossBandBox as a diagram item built on the cross-band control item. It overrides the
 * default style key and supplies its explorer icon, and it uses the same toolbox id offset,
 * CONTROLS + 4, as the cross-band line item.
 */
using System.Windows.Media;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.XtraReports.UI;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.UI;
using DevExpress.Xpf.Reports.UserDesigner.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    [DiagramItem(typeof(XRCrossBandBox), ToolboxId = ToolboxIds.CONTROLS + 4)]
    public class XRCrossBandBoxDiagramItem : XRCrossBandControlDiagramItem {
        static XRCrossBandBoxDiagramItem() {
            DependencyPropertyRegistrator<XRCrossBandBoxDiagramItem>.New()
                .OverrideDefaultStyleKey();
        }
        public override ImageSource Icon { get { return ReportDesignerImageLoader.GetImageSource("ReportExplorer16x16/XRCrossbandBox"); } }
    }
}
