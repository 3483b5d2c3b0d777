/*
 * Template selector that gives ExistingRowCellTemplate to cells of every row except the grid's
 * new-item row, which gets null. Items that are not EditGridCellData also get
 * ExistingRowCellTemplate.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Grid;
namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Native {
    public class RemoveRowCellTemplateSelector : DataTemplateSelector {
        public DataTemplate ExistingRowCellTemplate { get; set; }
        public override DataTemplate SelectTemplate(object item, DependencyObject container) {
            var editRow = item as EditGridCellData;
            return editRow.Return(x => {
                if(x.RowData.RowHandle.Value != GridControl.NewItemRowHandle)
                    return ExistingRowCellTemplate;
                return null;
            }, () => ExistingRowCellTemplate);
        }
    }
}
