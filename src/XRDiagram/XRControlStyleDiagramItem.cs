/*
 * Shows an XRControlStyle report component as a diagram item with an icon and a toolbox slot, and
 * gives it a controller that adds a step before deletion. That step runs a store delegate, which
 * collects restore infos for the style starting from the diagram's root item, and a restore
 * delegate, which applies them back to the style. Both delegates reach the item through a
 * DiagramItemFinder kept in the state, not through a direct reference.
 */
using System.Windows.Media;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using System.Collections.Generic;
using DevExpress.Utils;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Diagram.Core.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
    [DiagramItem(typeof(XRControlStyle), ToolboxId = ToolboxIds.REPORTCOMPONENTS + 3)]
    public class XRControlStyleDiagramItem : SimpleXRComponentDiagramItem {
        /// <summary>
        /// The cast throws if the underlying report object is not an XRControlStyle.
        /// </summary>
        public new XRControlStyle XRObject { get { return (XRControlStyle)base.XRObject; } }
        public override ImageSource Icon { get { return ReportDesignerImageLoader.GetImageSource("ReportExplorer16x16/Style"); } }
        protected override XRDiagramItemControllerBase CreateXRItemController() {
            return new XRControlStyleDiagramItemController(this);
        }
        class XRControlStyleDiagramItemController : XRDiagramItemControllerBase {
            public XRControlStyleDiagramItemController(XRControlStyleDiagramItem item) : base(item) { }

            protected new XRControlStyleDiagramItem Item { get { return (XRControlStyleDiagramItem)base.Item; } }
            internal override void BeforeDelete(ITransaction transaction) {
                // The base deletion steps run before the style step is added.
                base.BeforeDelete(transaction);
                transaction.Execute(Item.GetFinder(), StoreStyleInfos, RestoreStyleInfos);
            }
            static RestoreStyleInfosState StoreStyleInfos(DiagramItemFinder finder) {
                var diagramItem = (XRControlStyleDiagramItem)finder.FindItem();
                var diagram = XRDiagramItemBase.GetDiagram(diagramItem);
                IEnumerable<XRControlStyleRestoreHelper.RestoreInfo> restoreInfos =
                    XRControlStyleRestoreHelper.CollectRestoreStyleInfos(diagram.RootItem, diagramItem.XRObject);
                return new RestoreStyleInfosState(diagramItem.GetFinder(), restoreInfos);
            }
            static DiagramItemFinder RestoreStyleInfos(RestoreStyleInfosState state) {
                var diagramItem = (XRControlStyleDiagramItem)state.Finder.FindItem();
                // The infos are applied to the style of the item that the finder locates again.
                XRControlStyleRestoreHelper.ApplyRestoreStyleInfos(state.RestoreInfos, diagramItem.XRObject);
                return diagramItem.GetFinder();
            }
            /// <summary>
            /// Carries the finder and collected infos from the store delegate to the restore
            /// delegate.
            /// </summary>
            class RestoreStyleInfosState {
                public readonly DiagramItemFinder Finder;
                public readonly IEnumerable<XRControlStyleRestoreHelper.RestoreInfo> RestoreInfos;
                public RestoreStyleInfosState(DiagramItemFinder finder, IEnumerable<XRControlStyleRestoreHelper.RestoreInfo> restoreInfos) {
                    this.Finder = finder;
                    this.RestoreInfos = restoreInfos;
                }
            }
        }
    }
}
