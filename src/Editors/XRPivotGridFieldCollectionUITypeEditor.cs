/*
 * Edits a pivot grid's field collection as diagram items. Each added field starts as a bare
 * XRPivotGridField, and the report diagram's item factory wraps it as a field diagram item.
 */
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.UI.PivotGrid;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class XRPivotGridFieldCollectionUITypeEditor : DiagramItemCollectionUITypeEditor<XRPivotGridFieldDiagramItem> {
        static XRPivotGridFieldCollectionUITypeEditor() {
            DependencyPropertyRegistrator<XRPivotGridFieldCollectionUITypeEditor>.New()
                .OverrideDefaultStyleKey();
        }
        public override object CreateItem() {
            return (XRPivotGridFieldDiagramItem)(object)ReportModel.Diagram.ItemFactory(new XRPivotGridField());
        }
    }
}
