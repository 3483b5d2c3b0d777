/*
 * Shows a page break on the design surface as an item that cannot be resized and is anchored to
 * both horizontal sides. It also sets its own default style and explorer icon.
 */
using DevExpress.Diagram.Core;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using System.Windows.Media;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    public class XRPageBreakDiagramItem : SimpleXRControlDiagramItemBase {
        public XRPageBreakDiagramItem() : base(false) { }
        #region static
        static XRPageBreakDiagramItem() {
            DependencyPropertyRegistrator<XRPageBreakDiagramItem>.New()
                .OverrideMetadata(DiagramItem.CanResizeProperty, false)
                .OverrideDefaultStyleKey();
        }
        /// <summary>
        /// Uses a fixed Left | Right value instead of the base binding, so the item always keeps to
        /// both horizontal edges.
        /// </summary>
        protected override void BindAnchorsProperty() {
            base.Anchors = Sides.Left | Sides.Right;
        }
        #endregion static

        public override ImageSource Icon { get { return ReportDesignerImageLoader.GetImageSource("ReportExplorer16x16/XRPageBreak"); } }
    }
}
