/*
 * Lets the report designer's property grid edit a pivot grid's custom totals, and each added entry
 * starts as a new XRPivotGridCustomTotal with default settings.
 */
using DevExpress.Mvvm.UI.Native;
using DevExpress.XtraReports.UI.PivotGrid;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class XRPivotGridCustomTotalCollectionEditor : ReportDesignerExtendedSelectionCollectionEditor {
        static XRPivotGridCustomTotalCollectionEditor() {
            DependencyPropertyRegistrator<XRPivotGridCustomTotalCollectionEditor>.New()
                .OverrideDefaultStyleKey();
        }
        public override object CreateItem() {
            return new XRPivotGridCustomTotal();
        }
    }
}
