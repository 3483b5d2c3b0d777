/*
 * Collection editor for secondary Y axes. CreateItem asks the owning XRChartDiagramItem's
 * ItemFactory to wrap a new SecondaryAxisY, naming it through GetDisplayPropertyName.
 */
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Editors.Settings.Extension;
using DevExpress.XtraCharts;
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class SecondaryAxisYCollectionUITypeEditor : DiagramItemCollectionUITypeEditor<ChartAxisDiagramItem<SecondaryAxisY>> {
        static SecondaryAxisYCollectionUITypeEditor() {
            DependencyPropertyRegistrator<SecondaryAxisYCollectionUITypeEditor>.New().OverrideDefaultStyleKey();
        }
        public override object CreateItem() {
            XRChartDiagramItem ownerDiagram = GetOwnerByType<XRChartDiagramItem>(controller.GetCollectionOwner());
            // The cast throws if the factory returns a different item type for a SecondaryAxisY.
            return (ChartAxisDiagramItem<SecondaryAxisY>)ownerDiagram.ItemFactory(new SecondaryAxisY() { Name = GetDisplayPropertyName("Secondary AxisY ") });
        }
    }
}
