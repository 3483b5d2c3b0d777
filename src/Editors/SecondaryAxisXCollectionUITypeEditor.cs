/*
 * Collection editor for secondary X axes. CreateItem asks the owning XRChartDiagramItem's
 * ItemFactory to wrap a new SecondaryAxisX, naming it through GetDisplayPropertyName.
 */
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Editors.Settings.Extension;
using DevExpress.XtraCharts;
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class SecondaryAxisXCollectionUITypeEditor : DiagramItemCollectionUITypeEditor<ChartAxisDiagramItem<SecondaryAxisX>> {
        static SecondaryAxisXCollectionUITypeEditor() {
            DependencyPropertyRegistrator<SecondaryAxisXCollectionUITypeEditor>.New().OverrideDefaultStyleKey();
        }
        public override object CreateItem() {
            XRChartDiagramItem ownerDiagram = GetOwnerByType<XRChartDiagramItem>(controller.GetCollectionOwner());
            // The cast throws if the factory returns a different item type for a SecondaryAxisX.
            return (ChartAxisDiagramItem<SecondaryAxisX>)ownerDiagram.ItemFactory(new SecondaryAxisX() { Name = GetDisplayPropertyName("Secondary AxisX ") });
        }
    }
}
