/*
 * Lets the report designer's property grid edit a group band's fields; each added field starts as a
 * new GroupField, whose field name its row then picks.
 */
using DevExpress.Mvvm.UI.Native;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class GroupFieldCollectionUITypeEditor : ReportDesignerExtendedSelectionCollectionEditor {
        static GroupFieldCollectionUITypeEditor() {
            DependencyPropertyRegistrator<GroupFieldCollectionUITypeEditor>.New()
                .OverrideDefaultStyleKey();
        }
        public override object CreateItem() {
            return new GroupField();
        }
    }
}
