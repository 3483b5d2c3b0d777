/*
 * Shows an XRCrossBandLine as a diagram item built on the cross-band control item. It overrides
 * the default style key and supplies its explorer icon, and it shares the toolbox id offset
 * CONTROLS + 4 with the cross-band box item.
 */
using System.Windows.Media;
using DevExpress.Mvvm.UI.Native;
using DevExpress.XtraReports.UI;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.UI;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    [DiagramItem(typeof(XRCrossBandLine), ToolboxId = ToolboxIds.CONTROLS + 4)]
    public class XRCrossBandLineDiagramItem : XRCrossBandControlDiagramItem {
        static XRCrossBandLineDiagramItem() {
            DependencyPropertyRegistrator<XRCrossBandLineDiagramItem>.New()
                .OverrideDefaultStyleKey();
        }
        public override ImageSource Icon { get { return ReportDesignerImageLoader.GetImageSource("ReportExplorer16x16/XRCrossbandLine"); } }
    }
}
