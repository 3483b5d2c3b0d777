// Plain stand-in for the framework's types (DevExpress.Xpf.Grid and its sub-namespaces), written from the library's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Editors.Settings;

namespace DevExpress.Xpf.Grid {
    /// <summary>
    /// Grid columns, rows, views and tree-list nodes as plain WPF types. Assigning a GridControl's
    /// View sets the view's DataControl and makes it a logical child of the grid. Views raise their
    /// row, cell and node events through internal Raise methods. TreeListView builds its node tree
    /// from a source list by matching each item's ParentFieldName value to another item's
    /// KeyFieldName value.
    /// </summary>
    public interface IChildNodesSelector { IEnumerable SelectChildren(object item); }
    public enum ExceptionMode { DisplayError, ThrowException, NoAction, Ignore }
    public class ColumnBase : FrameworkContentElement {
        public static readonly DependencyProperty FieldNameProperty = DependencyProperty.Register("FieldName", typeof(string), typeof(ColumnBase), new PropertyMetadata(null));
        public static readonly DependencyProperty EditSettingsProperty = DependencyProperty.Register("EditSettings", typeof(BaseEditSettings), typeof(ColumnBase), new PropertyMetadata(null));
        public string FieldName { get { return (string)GetValue(FieldNameProperty); } set { SetValue(FieldNameProperty, value); } }
        public BaseEditSettings EditSettings { get { return (BaseEditSettings)GetValue(EditSettingsProperty); } set { SetValue(EditSettingsProperty, value); } }
        public object Header { get; set; }
        public DevExpress.Data.UnboundColumnType UnboundType { get; set; }
        public bool IsUnbound { get { return UnboundType != DevExpress.Data.UnboundColumnType.Bound; } }
    }
    public class GridColumn : ColumnBase { }
    public class GridColumnCollection : ObservableCollection<GridColumn> {
        public GridColumn GetColumnByName(string name) { return this.FirstOrDefault(x => x.Name == name); }
    }
    public class RowEventArgs : RoutedEventArgs {
        public RowEventArgs(int rowHandle, object row) { RowHandle = rowHandle; Row = row; }
        public int RowHandle { get; private set; }
        public object Row { get; private set; }
    }
    public delegate void RowEventHandler(object sender, RowEventArgs e);
    public class CellValueChangedEventArgs : RowEventArgs {
        public CellValueChangedEventArgs(int rowHandle, object row, GridColumn column, object value, object oldValue) : base(rowHandle, row) { Column = column; Value = value; OldValue = oldValue; }
        public GridColumn Column { get; private set; }
        public object Value { get; private set; }
        public object OldValue { get; private set; }
    }
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);
    public class GridRowValidationEventArgs : RowEventArgs {
        public GridRowValidationEventArgs(int rowHandle, object row, object value = null) : base(rowHandle, row) { Value = value; IsValid = true; }
        public object Value { get; private set; }
        public bool IsValid { get; set; }
        public object ErrorContent { get; set; }
        public void SetError(object errorContent) { IsValid = false; ErrorContent = errorContent; }
    }
    public delegate void GridRowValidationEventHandler(object sender, GridRowValidationEventArgs e);
    public class GridCellValidationEventArgs : GridRowValidationEventArgs {
        public GridCellValidationEventArgs(int rowHandle, object row, GridColumn column, object value) : base(rowHandle, row, value) { Column = column; }
        public GridColumn Column { get; private set; }
    }
    public class InvalidRowExceptionEventArgs : RowEventArgs {
        public InvalidRowExceptionEventArgs(int rowHandle, object row) : base(rowHandle, row) { }
        public ExceptionMode ExceptionMode { get; set; }
    }
    public delegate void InvalidRowExceptionEventHandler(object sender, InvalidRowExceptionEventArgs e);
    public class GridColumnDataEventArgs : EventArgs {
        public GridColumnDataEventArgs(GridColumn column, int listSourceRowIndex, bool isGetData, object value) { Column = column; ListSourceRowIndex = listSourceRowIndex; IsGetData = isGetData; Value = value; }
        public GridColumn Column { get; private set; }
        public int ListSourceRowIndex { get; private set; }
        public bool IsGetData { get; private set; }
        public bool IsSetData { get { return !IsGetData; } }
        public object Value { get; set; }
    }
    public delegate void GridColumnDataEventHandler(object sender, GridColumnDataEventArgs e);
    public class FocusedRowHandleChangingEventArgs : RoutedEventArgs {
        public FocusedRowHandleChangingEventArgs(int handle) { Handle = handle; }
        public int Handle { get; private set; }
        public bool Cancel { get; set; }
    }
    public delegate void FocusedRowHandleChangingEventHandler(object sender, FocusedRowHandleChangingEventArgs e);
    public class RowHandle { public RowHandle(int value) { Value = value; } public int Value { get; private set; } }
    public class RowData : DependencyObject {
        EditGridCellData cellData;
        public object Row { get; set; }
        public RowHandle RowHandle { get; set; }
        public IList<GridCellData> Cells { get; internal set; }
        public DataViewBase View { get; set; }
        // What a cell editor of the row reads (its RowData).
        public EditGridCellData CellData { get { return cellData ?? (cellData = new EditGridCellData { RowData = this }); } }
    }
    public class EditGridCellData : DependencyObject { public RowData RowData { get; set; } }
    // A grid row's element: it shows its content (the row's cells).
    public class RowControl : ContentControl { }
    public partial class LightweightCellEditor : Control { public RowData RowData { get; set; } }
    public class EventArgsToDataRowConverter : DevExpress.Mvvm.UI.IEventArgsConverter {
        public object Convert(object sender, object args) {
            for(var element = (args as RoutedEventArgs)?.OriginalSource as DependencyObject; element != null; element = System.Windows.Media.VisualTreeHelper.GetParent(element)) {
                var rowData = (element as FrameworkElement)?.DataContext as RowData;
                if(rowData != null) return rowData.Row;
            }
            return null;
        }
    }
    public class TableViewHitInfo { public bool InRowCell { get; set; } public int RowHandle { get; set; } }
    public class SelectionStrategyBase { public virtual void OnNavigationCanceled() { } }
    public class DataProviderBase { public virtual void MakeRowVisible(int rowHandle) { } }
    public class BaseGridController { public bool KeepFocusedRowOnUpdate { get; set; } }
    public abstract class DataControlBase : Control {
        public const int InvalidRowHandle = int.MinValue;
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(object), typeof(DataControlBase), new PropertyMetadata(null));
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof(object), typeof(DataControlBase), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public object ItemsSource { get { return GetValue(ItemsSourceProperty); } set { SetValue(ItemsSourceProperty, value); } }
        public object SelectedItem { get { return GetValue(SelectedItemProperty); } set { SetValue(SelectedItemProperty, value); } }
        public BaseGridController DataController { get; } = new BaseGridController();
        /// <summary>
        /// Here a row handle is just the item's index in ItemsSource when that source is an IList,
        /// and any other source gives InvalidRowHandle. In DevExpress, row handles follow the
        /// grid's sorted and grouped order, so they need not equal list indexes.
        /// </summary>
        public virtual int FindRow(object value) { var list = ItemsSource as IList; return list != null && list.Contains(value) ? list.IndexOf(value) : InvalidRowHandle; }
        public virtual object GetRowByListIndex(int listSourceRowIndex) { var list = ItemsSource as IList; return list != null && listSourceRowIndex >= 0 && listSourceRowIndex < list.Count ? list[listSourceRowIndex] : null; }
    }
    public partial class GridControl : DataControlBase {
        public const int NewItemRowHandle = -2147483647;
        public static readonly DependencyProperty ViewProperty = DependencyProperty.Register("View", typeof(DataViewBase), typeof(GridControl), new PropertyMetadata(null, (d, e) => {
            // The view is a logical child of the grid, so it shares the grid's DataContext.
            if(e.OldValue != null) ((GridControl)d).RemoveLogicalChild(e.OldValue);
            if(e.NewValue != null) { ((DataViewBase)e.NewValue).DataControl = (GridControl)d; ((GridControl)d).AddLogicalChild(e.NewValue); }
            ((GridControl)d).UpdateRows();
        }));
        public DataViewBase View { get { return (DataViewBase)GetValue(ViewProperty); } set { SetValue(ViewProperty, value); } }
        public GridColumnCollection Columns { get; } = new GridColumnCollection();
        public event GridColumnDataEventHandler CustomUnboundColumnData;
    }
    public abstract class DataViewBase : Control {
        public static readonly DependencyProperty AllowEditingProperty = DependencyProperty.Register("AllowEditing", typeof(bool), typeof(DataViewBase), new PropertyMetadata(true));
        public static readonly DependencyProperty FocusedRowHandleProperty = DependencyProperty.Register("FocusedRowHandle", typeof(int), typeof(DataViewBase), new FrameworkPropertyMetadata(DataControlBase.InvalidRowHandle, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public bool AllowEditing { get { return (bool)GetValue(AllowEditingProperty); } set { SetValue(AllowEditingProperty, value); } }
        public int FocusedRowHandle { get { return (int)GetValue(FocusedRowHandleProperty); } set { SetValue(FocusedRowHandleProperty, value); } }
        public DataControlBase DataControl { get; set; }
        public DataViewBase FocusedView { get { return this; } }
        protected internal SelectionStrategyBase SelectionStrategy { get; } = new SelectionStrategyBase();
        protected internal DataProviderBase DataProviderBase { get; } = new DataProviderBase();
        /// <summary>
        /// This stub returns true without committing any editor value. DevExpress posts the active
        /// editor's value and can return false when validation fails.
        /// </summary>
        public virtual bool CommitEditing() { return true; }
        protected virtual int CoerceFocusedRowHandle(int value) { return value; }
        /// <summary>
        /// This stub always returns null. DevExpress returns the RowData of a row that has a visual
        /// element.
        /// </summary>
        public virtual RowData GetRowData(int rowHandle) { return null; }
        public event RowEventHandler RowUpdated;
        public event CellValueChangedEventHandler CellValueChanged;
        internal void RaiseRowUpdated(RowEventArgs e) { RowUpdated?.Invoke(this, e); }
        internal void RaiseCellValueChanged(CellValueChangedEventArgs e) { CellValueChanged?.Invoke(this, e); }
    }
    public abstract class GridDataViewBase : DataViewBase {
        public GridColumnCollection Columns { get; } = new GridColumnCollection();
        /// <summary>
        /// This stub does nothing. DevExpress resizes the column to fit its content.
        /// </summary>
        public virtual void BestFitColumn(GridColumn column) { }
        public event GridRowValidationEventHandler ValidateRow;
        public event InvalidRowExceptionEventHandler InvalidRowException;
        // A new row is kept only when it validates; an invalid one is told to InvalidRowException.
        internal bool ValidateNewRow(object row) {
            var e = new GridRowValidationEventArgs(GridControl.NewItemRowHandle, row);
            ValidateRow?.Invoke(this, e);
            if(!e.IsValid) InvalidRowException?.Invoke(this, new InvalidRowExceptionEventArgs(GridControl.NewItemRowHandle, row));
            return e.IsValid;
        }
    }
    // What a report is generated from: the grid's data and its columns.
    public class TableView : GridDataViewBase, DevExpress.XtraExport.Helpers.IGridViewFactory<Printing.ColumnWrapper, Printing.RowBaseWrapper> {
        public object GetDataSource() { return DataControl?.ItemsSource; }
        public string GetDataMember() { return string.Empty; }
        public IEnumerable<Printing.ColumnWrapper> GetVisibleColumns() {
            var grid = DataControl as GridControl;
            return (grid != null && grid.Columns.Count > 0 ? grid.Columns : Columns).Select(x => new Printing.ColumnWrapper(x)).ToList();
        }
    }
    // A node shows its state; a check state set on it is told to its view's NodeCheckStateChanged.
    public class TreeListNode : DevExpress.Data.TreeList.TreeListNodeBase, System.ComponentModel.INotifyPropertyChanged {
        bool isExpanded;
        bool? isChecked;
        public TreeListNode() { Nodes = new ObservableCollection<TreeListNode>(); }
        public TreeListNode(object content) : this() { Content = content; }
        public TreeListNode ParentNode { get; internal set; }
        public ObservableCollection<TreeListNode> Nodes { get; private set; }
        internal TreeListView View { get; set; }
        public bool IsExpanded { get { return isExpanded; } set { isExpanded = value; Raise("IsExpanded"); } }
        public bool? IsChecked {
            get { return isChecked; }
            set {
                if(isChecked == value) return;
                isChecked = value;
                Raise("IsChecked");
                View?.RaiseNodeCheckStateChanged(this);
            }
        }
        public void ExpandAll() { IsExpanded = true; foreach(var node in Nodes) node.ExpandAll(); }
        void Raise(string name) { PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(name)); }
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    }
    public class TreeListNodeChangedEventArgs : EventArgs {
        public TreeListNodeChangedEventArgs(TreeListNode node, DevExpress.Data.TreeList.NodeChangeType changeType) { Node = node; ChangeType = changeType; }
        public TreeListNode Node { get; private set; }
        public DevExpress.Data.TreeList.NodeChangeType ChangeType { get; private set; }
    }
    public delegate void TreeListNodeChangedEventHandler(object sender, TreeListNodeChangedEventArgs e);
    public class TreeListViewHitInfo : TableViewHitInfo { }
    // The grid's items as nodes: an item is under the item whose key field (KeyFieldName) equals its parent field
    // (ParentFieldName). A node keeps its state while its item stays; added and removed items are told to NodeChanged.
    public class TreeListView : GridDataViewBase {
        public ObservableCollection<TreeListNode> Nodes { get; } = new ObservableCollection<TreeListNode>();
        public string KeyFieldName { get; set; }
        public string ParentFieldName { get; set; }
        /// <summary>
        /// This stub ignores the point and always reports a miss, with InRowCell false and
        /// RowHandle 0. DevExpress computes what lies under the point.
        /// </summary>
        public TreeListViewHitInfo CalcHitInfo(Point point) { return new TreeListViewHitInfo(); }
        /// <summary>
        /// This stub always returns null. DevExpress returns the node shown for that row handle.
        /// </summary>
        public TreeListNode GetNodeByRowHandle(int rowHandle) { return null; }
        public void UpdateRows() { }
        public event TreeListNodeChangedEventHandler NodeChanged;
        public event DevExpress.Xpf.Grid.TreeList.TreeListNodeEventHandler NodeCheckStateChanged;
        internal void RaiseNodeCheckStateChanged(TreeListNode node) { NodeCheckStateChanged?.Invoke(this, new DevExpress.Xpf.Grid.TreeList.TreeListNodeEventArgs(node)); }
        internal void UpdateNodes(IEnumerable source) {
            var old = new Dictionary<object, TreeListNode>();
            var stack = new Stack<TreeListNode>(Nodes);
            while(stack.Count > 0) { var node = stack.Pop(); old[node.Content] = node; foreach(var child in node.Nodes) stack.Push(child); }
            var nodes = (source ?? new object[0]).Cast<object>().Select(x => { TreeListNode node; return old.TryGetValue(x, out node) ? node : new TreeListNode(x) { View = this }; }).ToList();
            nodes.ForEach(x => x.Nodes.Clear());
            Nodes.Clear();
            var byKey = new Dictionary<object, TreeListNode>();
            foreach(var node in nodes) {
                var key = Field(node.Content, KeyFieldName);
                if(key != null && !byKey.ContainsKey(key)) byKey[key] = node;
            }
            foreach(var node in nodes) {
                TreeListNode parent;
                var key = Field(node.Content, ParentFieldName);
                node.ParentNode = key != null && byKey.TryGetValue(key, out parent) && parent != node ? parent : null;
                (node.ParentNode != null ? node.ParentNode.Nodes : Nodes).Add(node);
            }
            foreach(var node in nodes.Where(x => !old.ContainsKey(x.Content)))
                NodeChanged?.Invoke(this, new TreeListNodeChangedEventArgs(node, DevExpress.Data.TreeList.NodeChangeType.Add));
            foreach(var node in old.Values.Except(nodes))
                NodeChanged?.Invoke(this, new TreeListNodeChangedEventArgs(node, DevExpress.Data.TreeList.NodeChangeType.Remove));
        }
        static object Field(object item, string name) { return string.IsNullOrEmpty(name) ? null : System.ComponentModel.TypeDescriptor.GetProperties(item)[name]?.GetValue(item); }
    }
}
namespace DevExpress.Xpf.Grid.TreeList {
    public class TreeListNodeEventArgs : RoutedEventArgs {
        public TreeListNodeEventArgs(TreeListNode node) { Node = node; }
        public TreeListNode Node { get; private set; }
        public object Row { get { return Node == null ? null : Node.Content; } }
    }
    public delegate void TreeListNodeEventHandler(object sender, TreeListNodeEventArgs e);
}
namespace DevExpress.Xpf.Grid.Printing {
    public class ColumnWrapper : DevExpress.XtraExport.Helpers.IColumn {
        readonly ColumnBase column;
        public ColumnWrapper(ColumnBase column) { this.column = column; }
        public string FieldName { get { return column.FieldName; } }
        public string HeaderCaption { get { return column.Header?.ToString() ?? column.FieldName; } }
    }
    public class RowBaseWrapper { }
}
namespace DevExpress.XtraExport.Helpers {
    public interface IColumn { string FieldName { get; } string HeaderCaption { get; } }
    public partial interface IGridViewFactory<TCol, TRow> { IEnumerable<TCol> GetVisibleColumns(); }
}
