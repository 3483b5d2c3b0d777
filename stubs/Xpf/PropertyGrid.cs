// Plain stand-in for the framework's types (DevExpress.Xpf.PropertyGrid), written from the library's calls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.DataAnnotations;

namespace DevExpress.Xpf.PropertyGrid {
    // A row of the grid: a category (its Value the selected object, which its rows edit), or a property whose
    // Value reads and writes the selected object's property.
    public class RowData : DevExpress.Xpf.Editors.EditableDataObject {
        readonly PropertyGridControl grid;
        readonly PropertyDescriptor expands;
        bool refreshing;
        public RowData() { Children = new ObservableCollection<RowData>(); }
        internal RowData(PropertyGridControl grid, PropertyDescriptor descriptor, PropertyDescriptor expands, RowData parent) : this() {
            this.grid = grid; Descriptor = descriptor; this.expands = expands; Parent = parent;
            var display = descriptor.Attributes.OfType<DisplayAttribute>().FirstOrDefault();
            Header = display != null && display.GetName() != null ? display.GetName() : descriptor.DisplayName;
            Description = display != null && display.GetDescription() != null ? display.GetDescription() : descriptor.Description;
            IsReadOnly = descriptor.IsReadOnly;
            var editor = descriptor.Attributes.OfType<PropertyGridEditorAttribute>().FirstOrDefault() ?? TypeDescriptor.GetAttributes(descriptor.PropertyType).OfType<PropertyGridEditorAttribute>().FirstOrDefault();
            EditorTemplateKey = editor != null ? editor.TemplateKey : null;
            var converter = descriptor.Converter;
            StandardValues = converter != null && converter.GetStandardValuesSupported() ? converter.GetStandardValues().Cast<object>().Select(x => converter.ConvertToString(x)).ToList() : null;
            Refresh();
        }
        public RowData Parent { get; set; }
        public RowData Root { get { var row = this; while(row.Parent != null) row = row.Parent; return row; } }
        public bool IsCategory { get; set; }
        public string Header { get; set; }
        public string Description { get; private set; }
        public PropertyDescriptor Descriptor { get; private set; }
        public bool IsReadOnly { get; private set; }
        public object EditorTemplateKey { get; private set; }
        // The texts of the values the property's converter offers, if it offers them.
        public IList<string> StandardValues { get; private set; }
        public DataTemplate EditorTemplate { get; internal set; }
        public ObservableCollection<RowData> Children { get; private set; }
        // An object whose converter lists its properties expands into rows of them, made when it is expanded; a row taken
        // from a property that expands keeps that property's rows.
        object ExpandedValue { get { return expands == Descriptor ? Value : expands.GetValue(grid.SelectedObject); } }
        public bool IsExpandable { get { return expands != null && ExpandedValue is IMultiModel && expands.Converter.GetPropertiesSupported(); } }
        public static readonly DependencyProperty IsExpandedProperty = DependencyProperty.Register("IsExpanded", typeof(bool), typeof(RowData), new PropertyMetadata(false, (d, e) => ((RowData)d).OnIsExpandedChanged()));
        public bool IsExpanded { get { return (bool)GetValue(IsExpandedProperty); } set { SetValue(IsExpandedProperty, value); } }
        void OnIsExpandedChanged() {
            Children.Clear();
            if(!IsExpanded || !IsExpandable) return;
            foreach(var property in PropertyGridControl.GetRowProperties(((IMultiModel)ExpandedValue).PropertiesProvider.Properties.Cast<PropertyDescriptor>()))
                Children.Add(grid.CreateRow(property.Key, property.Value, this));
        }
        public static readonly DependencyProperty ErrorProperty = DependencyProperty.Register("Error", typeof(string), typeof(RowData), new PropertyMetadata(null));
        public string Error { get { return (string)GetValue(ErrorProperty); } private set { SetValue(ErrorProperty, value); } }
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(RowData), new PropertyMetadata(null, (d, e) => ((RowData)d).OnTextChanged((string)e.NewValue)));
        // The value as text, through the property's converter; text typed in converts back and is written.
        public string Text { get { return (string)GetValue(TextProperty); } set { SetValue(TextProperty, value); } }
        internal void Refresh() {
            if(Descriptor == null) return;
            refreshing = true;
            try {
                Value = Descriptor.GetValue(grid.SelectedObject);
                Text = Value is string ? (string)Value : Value != null ? Descriptor.Converter.ConvertToString(Value) : null;
            } finally { refreshing = false; }
        }
        // A value the property's validation rule refuses is not written; the row tells why.
        protected override void OnValueChanged(object oldValue, object newValue) {
            if(refreshing || Descriptor == null || IsReadOnly) return;
            var rule = Descriptor.Attributes.OfType<CustomValidationRuleAttribute>().FirstOrDefault();
            Error = rule == null || rule.IsValid(newValue, grid.SelectedObject) ? null : rule.ErrorMessage ?? "The value is not valid.";
            if(Error != null) return;
            try {
                Descriptor.SetValue(grid.SelectedObject, newValue);
            } catch(Exception e) when(e is FormatException || e is NotSupportedException || e is ArgumentException || e.InnerException is FormatException) {
                Error = e.Message;
                return;
            }
            // A property whose change refreshes all properties (RefreshProperties.All) makes the rows anew.
            var refresh = Descriptor.Attributes[typeof(RefreshPropertiesAttribute)] as RefreshPropertiesAttribute;
            if(refresh != null && refresh.RefreshProperties == RefreshProperties.All) { grid.UpdateRows(); return; }
            grid.RefreshRows();
            Refresh();
            if(IsExpanded) OnIsExpandedChanged();
        }
        void OnTextChanged(string text) {
            if(refreshing || Descriptor == null || IsReadOnly) return;
            try {
                Value = Descriptor.PropertyType == typeof(string) ? text : Descriptor.Converter.ConvertFromString(text);
            } catch(Exception e) when(e is FormatException || e is NotSupportedException || e is ArgumentException || e.InnerException is FormatException) {
                Error = e.Message;
            }
        }
    }
    // Lists the properties of the selected object (a multi-object model gives them through its properties
    // provider), by category; a row's editor is the template its PropertyGridEditor key names, else the default one.
    public class PropertyGridControl : Control {
        public static readonly RoutedEvent SelectionChangedEvent = EventManager.RegisterRoutedEvent("SelectionChanged", RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(PropertyGridControl));
        public static readonly DependencyProperty SelectedObjectProperty = DependencyProperty.Register("SelectedObject", typeof(object), typeof(PropertyGridControl), new PropertyMetadata(null, (d, e) => ((PropertyGridControl)d).OnSelectedObjectChanged(e.OldValue)));
        public static readonly DependencyProperty DefaultEditorTemplateProperty = DependencyProperty.Register("DefaultEditorTemplate", typeof(DataTemplate), typeof(PropertyGridControl), new PropertyMetadata(null));
        public static readonly DependencyProperty SelectedRowProperty = DependencyProperty.Register("SelectedRow", typeof(RowData), typeof(PropertyGridControl), new PropertyMetadata(null, (d, e) => ((PropertyGridControl)d).RaiseEvent(new RoutedEventArgs(SelectionChangedEvent))));
        static readonly DependencyPropertyKey RowsPropertyKey = DependencyProperty.RegisterReadOnly("Rows", typeof(IList<RowData>), typeof(PropertyGridControl), new PropertyMetadata(new RowData[0]));
        public static readonly DependencyProperty RowsProperty = RowsPropertyKey.DependencyProperty;
        public event RoutedEventHandler SelectionChanged { add { AddHandler(SelectionChangedEvent, value); } remove { RemoveHandler(SelectionChangedEvent, value); } }
        public object SelectedObject { get { return GetValue(SelectedObjectProperty); } set { SetValue(SelectedObjectProperty, value); } }
        public DataTemplate DefaultEditorTemplate { get { return (DataTemplate)GetValue(DefaultEditorTemplateProperty); } set { SetValue(DefaultEditorTemplateProperty, value); } }
        public RowData SelectedRow { get { return (RowData)GetValue(SelectedRowProperty); } set { SetValue(SelectedRowProperty, value); } }
        public IList<RowData> Rows { get { return (IList<RowData>)GetValue(RowsProperty); } }
        void OnSelectedObjectChanged(object oldValue) {
            var notifying = oldValue as INotifyPropertyChanged;
            if(notifying != null) notifying.PropertyChanged -= OnSelectedObjectPropertyChanged;
            notifying = SelectedObject as INotifyPropertyChanged;
            if(notifying != null) notifying.PropertyChanged += OnSelectedObjectPropertyChanged;
            UpdateRows();
        }
        void OnSelectedObjectPropertyChanged(object sender, PropertyChangedEventArgs e) {
            if(string.IsNullOrEmpty(e.PropertyName)) UpdateRows();
            else foreach(var row in Rows.SelectMany(x => x.Children).Where(x => x.Descriptor.Name == e.PropertyName)) row.Refresh();
        }
        // After an edit, an undo or a redo the rows show the values again (an edit may change other properties too).
        public void RefreshRows() {
            foreach(var row in Rows.SelectMany(x => x.Children)) row.Refresh();
        }
        // A property shows unless it is not browsable or its metadata keeps it out of the generated rows.
        internal static bool IsShown(PropertyDescriptor property) {
            var display = property.Attributes.OfType<DisplayAttribute>().FirstOrDefault();
            return property.IsBrowsable && (display == null || display.GetAutoGenerateField() != false);
        }
        // The shown properties, each with the property whose rows it expands into; a property kept out of the generated rows
        // that stands in for a shown one of the same name takes its row: a collection property that carries UseCollectionEditor
        // (the SQL data source's EditableQueries; the chart's palettes, hidden as well) for its collection editor, and a browsable
        // one that an item adds beside its report object's property (the editable symbology, shape, series and sparkline view,
        // colorizer, annotation anchor point and shape position, a parameter's look-up settings) for its editor and its writes;
        // where the shown one expands into rows of its own (a shape's, the look-up settings') the row keeps them.
        internal static IEnumerable<KeyValuePair<PropertyDescriptor, PropertyDescriptor>> GetRowProperties(IEnumerable<PropertyDescriptor> properties) {
            var all = properties.ToList();
            var shown = all.Where(IsShown).ToList();
            var standIns = all.Where(x => !IsShown(x) && (x.Attributes.OfType<UseCollectionEditorAttribute>().Any() || x.IsBrowsable && shown.Any(s => s.DisplayName == x.DisplayName))).ToList();
            return shown.Select(x => {
                var standIn = standIns.FirstOrDefault(e => e.DisplayName == x.DisplayName);
                return new KeyValuePair<PropertyDescriptor, PropertyDescriptor>(standIn ?? x, standIn == null || standIn.Converter.GetPropertiesSupported() ? standIn ?? x : x);
            }).Concat(standIns.Where(e => !shown.Any(x => x.DisplayName == e.DisplayName)).Select(e => new KeyValuePair<PropertyDescriptor, PropertyDescriptor>(e, e)));
        }
        static int GetOrder(PropertyDescriptor property) {
            var display = property.Attributes.OfType<DisplayAttribute>().FirstOrDefault();
            return display != null && display.GetOrder().HasValue ? display.GetOrder().Value : int.MaxValue;
        }
        internal RowData CreateRow(PropertyDescriptor property, PropertyDescriptor expands, RowData parent) {
            var row = new RowData(this, property, expands, parent);
            row.EditorTemplate = (row.EditorTemplateKey != null ? TryFindResource(row.EditorTemplateKey) as DataTemplate : null) ?? DefaultEditorTemplate;
            return row;
        }
        public void UpdateRows() {
            var rows = new List<RowData>();
            if(SelectedObject != null) {
                var model = SelectedObject as IMultiModel;
                var properties = GetRowProperties((model != null ? model.PropertiesProvider.Properties : TypeDescriptor.GetProperties(SelectedObject)).Cast<PropertyDescriptor>());
                foreach(var category in properties.GroupBy(x => x.Key.Category ?? string.Empty).OrderBy(x => x.Key)) {
                    var categoryRow = new RowData { IsCategory = true, Header = category.Key, Value = SelectedObject };
                    foreach(var property in category.OrderBy(x => GetOrder(x.Key)).ThenBy(x => x.Key.DisplayName))
                        categoryRow.Children.Add(CreateRow(property.Key, property.Value, categoryRow));
                    rows.Add(categoryRow);
                }
            }
            SetValue(RowsPropertyKey, rows);
        }
    }
    // A row's dialog editor: shows the custom dialog service over the row's value and the content the service
    // needs, and takes the dialog's value when it confirms; without one, the dialog service attached to it shows
    // its view over the content (an editor that writes its own value).
    public class DialogEditButton : Button {
        static DialogEditButton() { DefaultStyleKeyProperty.OverrideMetadata(typeof(DialogEditButton), new FrameworkPropertyMetadata(typeof(Button))); }
        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register("EditValue", typeof(object), typeof(DialogEditButton), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty DialogContentProperty = DependencyProperty.Register("DialogContent", typeof(object), typeof(DialogEditButton), new PropertyMetadata(null));
        public object EditValue { get { return GetValue(EditValueProperty); } set { SetValue(EditValueProperty, value); } }
        public object DialogContent { get { return GetValue(DialogContentProperty); } set { SetValue(DialogContentProperty, value); } }
        public DevExpress.Xpf.Core.ICustomDialogService DialogService { get; set; }
        public string DialogTitle { get; set; }
        protected override void OnClick() {
            base.OnClick();
            if(DialogService == null) {
                var dialog = DevExpress.Mvvm.UI.Interactivity.Interaction.GetBehaviors(this).OfType<DevExpress.Mvvm.IDialogService>().FirstOrDefault();
                if(dialog != null) DevExpress.Mvvm.DialogServiceExtensions.ShowDialog(dialog, DevExpress.Mvvm.MessageButton.OKCancel, DialogTitle, DialogContent);
                return;
            }
            var value = new DevExpress.Xpf.Editors.UITypeEditorValue(EditValue, DialogContent);
            if(DialogService.ShowDialog(DialogTitle, value)) EditValue = value.Value;
        }
    }
}
