/*
 * Lets the report designer's property grid edit the report's style sheet: its styles' items, as the report's
 * formatting rule sheet is edited. A new style is a new XRControlStyle's item (the designer host names it), and a
 * style is added and removed through StylesAddRemoveActions.
 */
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class XRControlStyleSheetUITypeEditor : DiagramItemCollectionUITypeEditor<XRControlStyleDiagramItem> {
        static XRControlStyleSheetUITypeEditor() {
            DependencyPropertyRegistrator<XRControlStyleSheetUITypeEditor>.New()
                .OverrideDefaultStyleKey();
        }
        readonly IAddRemoveActions addRemoveActions = new StylesAddRemoveActions();
        public override IAddRemoveActions AddRemoveActions {
            get { return addRemoveActions; }
        }
        public override object CreateItem() {
            return ReportModel.Diagram.ItemFactory(new XRControlStyle());
        }
    }
}
