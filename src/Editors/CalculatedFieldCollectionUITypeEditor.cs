/*
 * Adds calculated fields to a report: each new CalculatedField gets a name from the report's
 * designer host, and the report diagram's ItemFactory wraps it as the diagram item the list shows.
 */
using ReportExtensions = DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class CalculatedFieldCollectionUITypeEditor : DiagramItemCollectionUITypeEditor<CalculatedFieldDiagramItem> {
        static CalculatedFieldCollectionUITypeEditor() {
            DependencyPropertyRegistrator<CalculatedFieldCollectionUITypeEditor>.New()
            .OverrideDefaultStyleKey();
        }

        public override object CreateItem() {
            // The host must be the concrete DesignSite.DesignerHost, or the cast throws.
            var designer = (ReportExtensions.DesignSite.DesignerHost)ReportModel.DesignerHost;
            var result = new CalculatedField() { Name = designer.CreateValidName(typeof(CalculatedField)) };
            return ReportModel.Diagram.ItemFactory(result);
        }
    }
}
