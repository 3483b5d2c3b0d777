/*
 * Creates chart titles for the collection editor: the factory of the chart diagram item that owns
 * the edited collection wraps each new, unnamed ChartTitle.
 */
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class ChartTitleCollectionUITypeEditor : DiagramItemCollectionUITypeEditor<ChartChartTitleDiagramItem> {
        static ChartTitleCollectionUITypeEditor() {
            DependencyPropertyRegistrator<ChartTitleCollectionUITypeEditor>.New()
            .OverrideDefaultStyleKey();
        }

        public override object CreateItem() {
            // The owner is looked up by type, so the edited collection must belong to an
            // XRChartDiagramItem.
            var item = GetOwnerByType<XRChartDiagramItem>(controller.GetCollectionOwner());
            return item.ItemFactory(new ChartTitle ());
        }
    }
}
