/*
 * Edits custom axis labels as plain objects in a single-selection list; each new CustomAxisLabel
 * is named Label, and no diagram item wraps it.
 */
using DevExpress.Mvvm.UI.Native;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class CustomAxisLabelCollectionUITypeEditor : SingleSelectionCollectionEditor {
        static CustomAxisLabelCollectionUITypeEditor() {
            DependencyPropertyRegistrator<CustomAxisLabelCollectionUITypeEditor>.New()
            .OverrideDefaultStyleKey();
        }
        public override object CreateItem() {
            return new CustomAxisLabel { Name = "Label" };
        }
    }
}
