/*
 * Collection editor for chart scale breaks. CreateItem finds the XRChartDiagramItem that owns the
 * edited collection and has that chart's ItemFactory wrap a new ScaleBreak. Its Name comes from
 * GetDisplayPropertyName with the given prefix.
 */
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Editors.Settings.Extension;
using DevExpress.XtraCharts;
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class ScaleBreakCollectionUITypeEditor : DiagramItemCollectionUITypeEditor<ChartScaleBreakDiagramItem> {
        static ScaleBreakCollectionUITypeEditor() {
            DependencyPropertyRegistrator<ScaleBreakCollectionUITypeEditor>.New().OverrideDefaultStyleKey();
        }
        public override object CreateItem() {
            // The chart's own factory is used here, not the report diagram's as in the parameter
            // editor.
            XRChartDiagramItem ownerDiagram = GetOwnerByType<XRChartDiagramItem>(controller.GetCollectionOwner());
            return ownerDiagram.ItemFactory(new ScaleBreak() {Name = GetDisplayPropertyName("Scale Break ")});
        }
    }
}
