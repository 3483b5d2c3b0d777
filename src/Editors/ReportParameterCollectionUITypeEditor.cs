/*
 * Collection editor for report parameters: its static constructor switches the control to its own
 * default style key. Each new entry is a fresh Parameter passed through the report diagram's
 * ItemFactory.
 */
using DevExpress.Diagram.Core;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Editors.Settings.Extension;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.Parameters;
using DevExpress.Xpf.Reports.UserDesigner.Commands;
using DevExpress.XtraCharts;
using DevExpress.XtraReports.UI;
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class ReportParameterCollectionUITypeEditor :  DiagramItemCollectionUITypeEditor<ParameterDiagramItem>{
        static ReportParameterCollectionUITypeEditor() {
            DependencyPropertyRegistrator<ReportParameterCollectionUITypeEditor>.New().OverrideDefaultStyleKey();
        }
        public override object CreateItem() {
            // The cast throws if ItemFactory returns something other than a ParameterDiagramItem
            // for a Parameter.
            return (ParameterDiagramItem)ReportModel.Diagram.ItemFactory(new Parameter());
        }
    }
}
