/*
 * Creates constant lines for the chart collection editor and wraps each new ConstantLine with the
 * owning chart diagram item's factory.
 */
using DevExpress.XtraCharts;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class ConstantLineCollectionUITypeEditor : DiagramItemCollectionUITypeEditor<ChartConstantLineDiagramItem> {
        static ConstantLineCollectionUITypeEditor() {
            DependencyPropertyRegistrator<ConstantLineCollectionUITypeEditor>.New()
            .OverrideDefaultStyleKey();
        }
        public override object CreateItem() {
            var chart = GetOwnerByType<XRChartDiagramItem>(controller.GetCollectionOwner());
            var itemFactory = chart.ItemFactory;
            // Each new line takes its name from GetDisplayPropertyName with the key ConstantLine.
            return itemFactory(new ConstantLine { Name = GetDisplayPropertyName("ConstantLine") });
        }
    }
}
