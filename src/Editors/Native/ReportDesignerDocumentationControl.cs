/*
 * When a field is picked in the expression help list, selects the matching node in the editor
 * control's field list, then runs the usual documentation update. The field is found by building
 * its full binding path from the control's data member. That path is then looked up among the
 * report's data sources through a hierarchical locator.
 */
using System.CodeDom;
using System.ComponentModel;
using System.Data;
using System.Windows;
using DevExpress.Data.Controls.ExpressionEditor;
using DevExpress.Data.Details;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Utils;
using DevExpress.Xpf.DataAccess.Native.Editors;
using DevExpress.Xpf.Grid.TreeList;
using DevExpress.Xpf.Reports.UserDesigner.Editors.Native;
using DevExpress.Xpf.Reports.UserDesigner.FieldList;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.Native.Data;
using DevExpress.Xpf.Editors;
using System.Windows.Controls;
using ReportExtensionsNative = DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.Xpf.Grid;
using DevExpress.Data.Filtering;
using DataSourceFactoryService = DevExpress.Xpf.DataAccess.DataSourceFactoryService;
using DevExpress.XtraReports.Native.Localization;
using DevExpress.XtraReports.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
    public class ReportDesignerDocumentationControl : DocumentationControl {
        static ReportDesignerDocumentationControl() {
            DependencyPropertyRegistrator<ReportDesignerDocumentationControl>.New()
                .OverrideDefaultStyleKey();
        }

        protected override void SetSelectedOperator(DevExpress.Data.Controls.ExpressionEditor.ItemInfoBase item) {
            // Items are recognised as fields by comparing their category with the localized Fields
            // caption, the same string that labels that group.
            if(item != null && item.Category == ReportDesignerLocalizer.GetString(ReportDesignerStringId.ExpressionEditor_Fields_Caption)) {
                var control = (ReportDesignerExpressionEditorControlBase)ExpressionEditorControl.GetEditor(this);
                var dataSource = control.GetDataSource();
                // A null data member becomes an empty string, so the next check treats it as the
                // root of the data source.
                var dataMember = control.GetDataMember() ?? string.Empty;
                var hierarchicalProvider = new HierarchicalDataLocator(control.ReportModel.DataSources, "BindingData", "Children", null, new BindingDataHierarchicalPathProvider());
                // Example: data member Orders and field Amount give Orders.Amount; with no data
                // member the path is just Amount.
                var fieldName = string.IsNullOrEmpty(dataMember) ? item.Name : string.Format("{0}.{1}", dataMember, item.Name);
                var selectedItem = (FieldListNodeBase)hierarchicalProvider.FindItemByValue(new ReportExtensionsNative.BindingData(dataSource, fieldName ?? string.Empty));
                control.SelectedItem = selectedItem;
            }
            // Runs for every item, field or not, so the documentation pane always updates.
            base.SetSelectedOperator(item);
        }
    }
}
