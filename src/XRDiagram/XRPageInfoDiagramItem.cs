/*
 * Shows an XRPageInfo as a diagram item. It passes false to the base constructor, overrides the
 * default style key so the item is styled by its own type, and supplies its report explorer icon.
 */
using System.Windows.Media;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraReports.UI;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.UI;
using DevExpress.Xpf.Diagram;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    [DiagramItem(typeof(XRPageInfo), ToolboxId = ToolboxIds.CONTROLS + 1)]
    public class XRPageInfoDiagramItem : SimpleXRControlDiagramItem {
        public XRPageInfoDiagramItem() : base(false) { }
        static XRPageInfoDiagramItem() {
            DependencyPropertyRegistrator<XRPageInfoDiagramItem>.New()
                .OverrideDefaultStyleKey();
        }
        public override ImageSource Icon { get { return ReportDesignerImageLoader.GetImageSource("ReportExplorer16x16/XRPageInfo"); } }
    }
}
