// Plain stand-in for the framework's grid cell (DevExpress.Xpf.Grid), written from the library's calls: a cell shown
// for a row (its DataContext) holds that row as its row data, which the chart designer's field list drag reads.
namespace DevExpress.Xpf.Grid {
    public partial class LightweightCellEditor {
        public LightweightCellEditor() {
            DataContextChanged += (s, e) => RowData = new RowData { Row = e.NewValue };
        }
    }
}
