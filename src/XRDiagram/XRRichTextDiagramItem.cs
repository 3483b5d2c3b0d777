/*
 * Shows an XRRichText as a diagram item. Unlike most items here, it derives from
 * SimpleXRControlDiagramItemBase. It passes false to the base constructor, overrides the default
 * style key and supplies its icon.
 */
using System.Windows;
using System.Windows.Media;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraReports.UI;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    [DiagramItem(typeof(XRRichText), ToolboxId = ToolboxIds.CONTROLS + 7)]
    public class XRRichTextDiagramItem : SimpleXRControlDiagramItemBase {
        static XRRichTextDiagramItem() {
            DependencyPropertyRegistrator<XRRichTextDiagramItem>.New()
                .OverrideDefaultStyleKey();
        }
        public XRRichTextDiagramItem() : base(false) { }
        public override ImageSource Icon { get { return ReportDesignerImageLoader.GetImageSource("ReportExplorer16x16/XRRichTextBox"); } }
        /// <summary>
        /// The cast throws if the underlying report object is not an XRRichText.
        /// </summary>
        public new XRRichText XRObject { get { return (XRRichText)base.XRObject; } }
    }
}
