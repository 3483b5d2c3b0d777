// Plain stand-in for the framework's types (DevExpress.Xpf.Grid): the rows a grid shows, written from the library's calls
// (a double click on a row reaches its item through the RowData that the row shows, EventArgsToDataRowConverter).
// A row carries a cell a column: a bound column reads and writes the item's field, an unbound one asks CustomUnboundColumnData;
// a cell edit writes back and raises the view's CellValueChanged; an edit in the new-item row adds an item to the source
// and, when the row validates (ValidateRow), raises RowUpdated.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace DevExpress.Xpf.Grid {
    public partial class GridControl {
        static GridControl() {
            ItemsSourceProperty.OverrideMetadata(typeof(GridControl), new PropertyMetadata(null, (d, e) => ((GridControl)d).OnItemsSourceChanged(e)));
        }
        public GridControl() { Columns.CollectionChanged += (s, e) => UpdateRows(); }
        // One row a source item, in the source's order, made again as the source or the columns change: the template shows them.
        public ObservableCollection<RowData> Rows { get; } = new ObservableCollection<RowData>();
        // The row below the others that adds an item to the list source of an editable grid.
        public RowData NewItemRow { get { return (RowData)GetValue(NewItemRowProperty); } private set { SetValue(NewItemRowProperty, value); } }
        public static readonly DependencyProperty NewItemRowProperty = DependencyProperty.Register("NewItemRow", typeof(RowData), typeof(GridControl), new PropertyMetadata(null));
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
                Rows.Add(CreateRow(item, handle++));
            var list = ItemsSource as IList;
            (View as TreeListView)?.UpdateNodes(ItemsSource as IEnumerable);
            NewItemRow = AllowEditing && list != null && !list.IsFixedSize && !list.IsReadOnly && ItemType(list) != null ? CreateRow(null, NewItemRowHandle) : null;
        }
        RowData CreateRow(object item, int handle) {
            var row = new RowData { Row = item, RowHandle = new RowHandle(handle), View = View };
            row.Cells = Columns.Select(x => new GridCellData(this, row, x)).ToList();
            return row;
        }
        static Type ItemType(IList list) {
            var type = list.GetType().GetInterfaces().FirstOrDefault(x => x.IsGenericType && x.GetGenericTypeDefinition() == typeof(IList<>))?.GetGenericArguments()[0];
            return type != null && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null ? type : null;
        }
        internal bool AllowEditing { get { return View == null || View.AllowEditing; } }
        internal object GetCellValue(RowData row, GridColumn column) {
            if(row.Row == null) return null;
            if(!column.IsUnbound) return TypeDescriptor.GetProperties(row.Row)[column.FieldName]?.GetValue(row.Row);
            var e = new GridColumnDataEventArgs(column, (ItemsSource as IList)?.IndexOf(row.Row) ?? -1, true, null);
            CustomUnboundColumnData?.Invoke(this, e);
            return e.Value;
        }
        internal void SetCellValue(RowData row, GridColumn column, object value) {
            var list = (IList)ItemsSource;
            bool isNew = row.RowHandle.Value == NewItemRowHandle;
            object item = row.Row ?? Activator.CreateInstance(ItemType(list));
            if(isNew) list.Add(item);
            object oldValue = GetCellValue(new RowData { Row = item }, column);
            var property = column.IsUnbound ? null : TypeDescriptor.GetProperties(item)[column.FieldName];
            if(!TryConvert(ref value, property != null ? property.PropertyType : oldValue?.GetType(), property != null)) {
                if(isNew) list.Remove(item);
                return;
            }
            if(property != null) property.SetValue(item, value);
            else CustomUnboundColumnData?.Invoke(this, new GridColumnDataEventArgs(column, list.IndexOf(item), false, value));
            if(isNew && !((View as GridDataViewBase)?.ValidateNewRow(item) ?? true)) {
                list.Remove(item);
                return;
            }
            View?.RaiseCellValueChanged(new CellValueChangedEventArgs(row.RowHandle.Value, item, column, value, oldValue));
            if(isNew) View?.RaiseRowUpdated(new RowEventArgs(NewItemRowHandle, item));
        }
        // Text typed in a cell becomes the type of the field, or of the value an unbound cell held; an empty text stays,
        // except for a bound field of a value type, which keeps its value.
        static bool TryConvert(ref object value, Type type, bool bound) {
            var text = value as string;
            if(text == null || type == null || type == typeof(string) || type == typeof(object)) return true;
            if(text.Length == 0) return !(bound && type.IsValueType);
            try { value = TypeDescriptor.GetConverter(type).ConvertFromString(text); return true; } catch(Exception ex) when(ex is FormatException || ex is NotSupportedException || ex.InnerException is FormatException) { return false; }
        }
    }
    // A cell of a row: its column's value of the row's item.
    public class GridCellData : INotifyPropertyChanged {
        readonly GridControl grid;
        public GridCellData(GridControl grid, RowData rowData, GridColumn column) { this.grid = grid; RowData = rowData; Column = column; }
        public RowData RowData { get; private set; }
        public GridColumn Column { get; private set; }
        public bool IsReadOnly { get { return !grid.AllowEditing; } }
        public object Value {
            get { return grid.GetCellValue(RowData, Column); }
            set { grid.SetCellValue(RowData, Column, value); PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Value")); }
        }
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
