// Plain stand-in for the framework's types (DevExpress.Xpf.PropertyGrid), written from the library's calls.
using System;
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.PropertyGrid {
    public class RowData : DevExpress.Xpf.Editors.EditableDataObject {
        public RowData Parent { get; set; }
        public RowData Root { get { var row = this; while(row.Parent != null) row = row.Parent; return row; } }
        public bool IsCategory { get; set; }
    }
    public class PropertyGridControl : Control {
        public static readonly RoutedEvent SelectionChangedEvent = EventManager.RegisterRoutedEvent("SelectionChanged", RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(PropertyGridControl));
        public event RoutedEventHandler SelectionChanged { add { AddHandler(SelectionChangedEvent, value); } remove { RemoveHandler(SelectionChangedEvent, value); } }
    }
}
