/*
 * Shows an XRBarCode on the design surface as a diagram item with its own default style key,
 * explorer icon and toolbox slot. It passes true to the base constructor and adds the symbology
 * property to the editable properties.
 */
using System.ComponentModel;
using System.Windows.Media;
using DevExpress.Mvvm.UI.Native;
using DevExpress.XtraReports.UI;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.UI;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using System.Linq;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Diagram;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    [DiagramItem(typeof(XRBarCode), ToolboxId = ToolboxIds.CONTROLS + 5)]
    public class XRBarCodeDiagramItem : SimpleXRControlDiagramItem {
        static XRBarCodeDiagramItem() {
            DependencyPropertyRegistrator<XRBarCodeDiagramItem>.New()
                .OverrideDefaultStyleKey();
        }
        public XRBarCodeDiagramItem() : base(true) { }
        public override ImageSource Icon { get { return ReportDesignerImageLoader.GetImageSource("ReportExplorer16x16/XRBarCode"); } }
        public new XRBarCode XRObject { get { return (XRBarCode)base.XRObject; } }

        protected override System.Collections.Generic.IEnumerable<PropertyDescriptor> GetEditableProperties() {
            // Yield wraps the single descriptor in a sequence, so Concat appends it after all the
            // base properties in their original order.
            return base.GetEditableProperties().Concat(XRDiagramItemProperties.SymbologyProperty.Yield());
        }
    }
}
