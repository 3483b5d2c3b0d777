// Plain stand-in for the framework's types (DevExpress.Xpf.Grid): the rows a grid shows, written from the library's calls
// (a double click on a row reaches its item through the RowData that the row shows, EventArgsToDataRowConverter).
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;

namespace DevExpress.Xpf.Grid {
    public partial class GridControl {
        static GridControl() {
            ItemsSourceProperty.OverrideMetadata(typeof(GridControl), new PropertyMetadata(null, (d, e) => ((GridControl)d).OnItemsSourceChanged(e)));
        }
        // One row a source item, in the source's order, made again as the source changes: the template shows them.
        public ObservableCollection<RowData> Rows { get; } = new ObservableCollection<RowData>();
        void OnItemsSourceChanged(DependencyPropertyChangedEventArgs e) {
            var oldItems = e.OldValue as INotifyCollectionChanged;
            if(oldItems != null) oldItems.CollectionChanged -= OnItemsChanged;
            var newItems = e.NewValue as INotifyCollectionChanged;
            if(newItems != null) newItems.CollectionChanged += OnItemsChanged;
            UpdateRows();
        }
        void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e) { UpdateRows(); }
        void UpdateRows() {
            Rows.Clear();
            int handle = 0;
            foreach(var item in (ItemsSource as IEnumerable) ?? new object[0])
                Rows.Add(new RowData { Row = item, RowHandle = new RowHandle(handle++), View = View });
        }
    }
}
