/*
 * Lets the report designer's property grid edit the report's style sheet; each added style starts
 * as a new XRControlStyle named after the styles already there (xrControlStyle1, 2, ...). A style is added
 * and removed through StylesAddRemoveActions.
 */
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class XRControlStyleSheetUITypeEditor : ReportDesignerExtendedSelectionCollectionEditor {
        static XRControlStyleSheetUITypeEditor() {
            DependencyPropertyRegistrator<XRControlStyleSheetUITypeEditor>.New()
                .OverrideDefaultStyleKey();
        }
        readonly IAddRemoveActions addRemoveActions = new StylesAddRemoveActions();
        public override IAddRemoveActions AddRemoveActions {
            get { return addRemoveActions; }
        }
        public override object CreateItem() {
            var styles = ReportModel.XRObject.StyleSheet;
            int index = 1;
            while(styles.Contains("xrControlStyle" + index))
                index++;
            return new XRControlStyle { Name = "xrControlStyle" + index };
        }
    }
}
