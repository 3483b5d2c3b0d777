/*
 * Edits the panes of an XY chart diagram. New panes come from the owning chart item's factory and
 * are named from the display name for "Pane". The editor list hides the diagram's default pane, so
 * it stays out of user editing.
 */
using System;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class XYDiagramPaneCollectionUITypeEditor : DiagramItemCollectionUITypeEditor<ChartXYDiagramPaneDiagramItem> {
        static XYDiagramPaneCollectionUITypeEditor() {
            DependencyPropertyRegistrator<XYDiagramPaneCollectionUITypeEditor>.New()
                .OverrideDefaultStyleKey();
        }
        public override Predicate<IMultiModel> IsEditorItem {
            get {
                return (IMultiModel item) => {
                    // Items that are not pane diagram items yield false. A pane is listed only if
                    // its report object is not the same instance as the parent diagram's
                    // DefaultPane.
                    var paneDiagramItem = SelectionModelHelper<IDiagramItem, DiagramItem>.GetUnderlyingItem(item) as ChartXYDiagramPaneDiagramItem;
                    return paneDiagramItem
                        .Return(x => !ReferenceEquals(x.XRObject, ((ChartXYDiagram2DDiagramItem)(object)paneDiagramItem.ParentItem()).XRObject.DefaultPane), () => false);
                };
            }
        }
        public override object CreateItem() {
            var owner = GetOwnerByType<XRChartDiagramItem>(controller.GetCollectionOwner());
            var diagramItem = owner.ItemFactory(new XYDiagramPane() { Name = GetDisplayPropertyName("Pane") });
            return (ChartXYDiagramPaneDiagramItem)(object)diagramItem;
        }
    }
}
