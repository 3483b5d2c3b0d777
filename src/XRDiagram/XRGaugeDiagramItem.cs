/*
 * Shows an XRGauge as a diagram item that passes false to the base constructor and overrides the
 * default style key. Unlike the other items here, it takes its icon through DXImageHelper from a
 * gauge image path, not from the report explorer image set.
 */
using System.Windows.Media;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Core;
using DevExpress.XtraReports.UI;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.UI;
using DevExpress.Xpf.Diagram;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    [DiagramItem(typeof(XRGauge), ToolboxId = ToolboxIds.CONTROLS + 13)]
    public class XRGaugeDiagramItem : SimpleXRControlDiagramItem {
        public XRGaugeDiagramItem() : base(false) { }

        static XRGaugeDiagramItem() {
            DependencyPropertyRegistrator<XRGaugeDiagramItem>.New()
                .OverrideDefaultStyleKey();
        }
        public override ImageSource Icon { get { return DevExpress.Xpf.Core.DXImageHelper.GetImageSource("Images/Gauges/GaugeStyleFullCircular_16x16.png"); } }
    }
}
