/*
 * Lets the report designer's property grid edit a control's formatting rules, which are rules of the
 * report's formatting rule sheet: Add gives the control the sheet's next rule it doesn't use yet.
 */
using System.Linq;
using DevExpress.Diagram.Core;
using DevExpress.Mvvm.UI.Native;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class FormattingRuleCollectionUITypeEditor : ReportDesignerExtendedSelectionCollectionEditor {
        static FormattingRuleCollectionUITypeEditor() {
            DependencyPropertyRegistrator<FormattingRuleCollectionUITypeEditor>.New()
                .OverrideDefaultStyleKey();
        }
        public override object CreateItem() {
            var used = controller.GetCollectionEditorItems().OfType<SelectionModel<FormattingRule>>().SelectMany(x => x.SelectedItems).ToList();
            return ReportModel.XRObject.FormattingRuleSheet.FirstOrDefault(x => !used.Contains(x));
        }
        protected override void AddItem(object item) {
            item = item ?? CreateItem();
            if(item != null)
                base.AddItem(item);
        }
    }
}
