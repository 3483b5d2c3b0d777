/*
 * Backs the "Fields" page of a pivot grid designer by editing an ordered list of field diagram
 * items, which is the pivot grid diagram item's own Components collection, so every add, insert,
 * remove, move or retrieve changes that item directly. A list of data source field names is read
 * on construction and read again each time the page becomes selected, and at that point the grid's
 * existing fields are rebuilt as diagram items. Commands act on SelectedItems and then reselect a
 * nearby item. Reading EditableModel pushes that selection into the diagram and returns the
 * diagram's selection model for editing.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.PivotGridDesigner {
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;
    using DevExpress.Diagram.Core;
    using DevExpress.Mvvm;
    using DevExpress.Mvvm.DataAnnotations;
    using DevExpress.Mvvm.Native;
    using DevExpress.Mvvm.POCO;
    using DevExpress.Utils;
    using DevExpress.Utils.Design;
    using DevExpress.Xpf.Core.Native;
    using DevExpress.Xpf.Diagram;
    using DevExpress.Xpf.Diagram.Native;
    using DevExpress.Xpf.Editors;
    using DevExpress.Xpf.Reports.UserDesigner.Native;
    using static DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions.DesignSite;
    using DevExpress.Xpf.Reports.UserDesigner.PivotGridDesigner.Native;
    using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
    using DevExpress.XtraPivotGrid;
    using DevExpress.XtraReports.UI.PivotGrid;
    using ViewModelBase = DevExpress.Mvvm.ViewModelBase;

    [POCOViewModel]
    public class FieldsPageViewModel : PageViewModelBase {
        readonly Action<Action<IMessageBoxService>> doWithMessageBoxService;
        /// <summary>
        /// Instances come from Create, which uses ViewModelSource to build a POCO subclass so the
        /// virtual properties raise notifications and call their On...Changed methods.
        /// </summary>
        public static FieldsPageViewModel Create(GroupViewModel group, XRPivotGridDiagramItem pivotGridDiagramItem, Action<Action<IMessageBoxService>> doWithMessageBoxService) {
            return ViewModelSource.Create(() => new FieldsPageViewModel(group, pivotGridDiagramItem, doWithMessageBoxService));
        }
        protected FieldsPageViewModel(GroupViewModel group, XRPivotGridDiagramItem pivotGridDiagramItem, Action<Action<IMessageBoxService>> doWithMessageBoxService) : base(pivotGridDiagramItem, group, "Fields") {
            this.doWithMessageBoxService = doWithMessageBoxService;
            FieldList = PivotGridHelper.GetData(GetXRPivotGrid()).GetFieldList();
            // Fields is always the same collection instance, so property changes for it and its
            // count caption must be raised by hand on every collection change.
            Fields.CollectionChanged += (s, e) => { this.RaisePropertyChanged(x => x.Fields); this.RaisePropertyChanged(x => x.FieldsCaption); };
        }
        public override string Description {
            get { return string.Format("You can add and delete PivotGrid fields and modify their settings. {0}", ShowFieldList ? "Select and drag field to the PivotGrid fields panel to create PivotGrid field." : string.Empty); }
        }
        public virtual bool ShowFieldList { get; set; }
        protected void OnShowFieldListChanged() {
            this.RaisePropertyChanged(x => x.Description);
        }
        public virtual bool ShowFilters { get; set; }
        public virtual List<object> SelectedItems { get; set; }
        protected void OnSelectedItemsChanged() {
            this.RaisePropertyChanged(x => x.EditableModel);
        }
        public string[] FieldList { get; private set; }
        public ObservableCollection<XRPivotGridFieldDiagramItem> Fields { get { return pivotGridDiagramItem.Components; } }
        public string FieldListCaption { get { return string.Format("Field List ({0})", (FieldList ?? new string[0]).Length); } }
        public string FieldsCaption { get { return string.Format("XRPivotGrid Fields ({0})", Fields.Count); } }
        /// <summary>
        /// Each read has a side effect: the diagram's selection is replaced by SelectedItems before
        /// its selection model is returned.
        /// </summary>
        public object EditableModel {
            get {
                if(SelectedItems == null)
                    return null;
                GetDiagram().SelectItems(SelectedItems.Cast<DiagramItem>(), ModifySelectionMode.ReplaceSelection);
                return GetDiagram().SelectionModel;
            }
        }
        public void Add() {
            var field = new XRPivotGridField();
            AddFieldToCollection(field);
            // With no index given, the new item was appended, so the last item is the one to
            // select.
            SetSelectedItems(Fields[Fields.Count - 1].Yield());
        }
        public void Insert() {
            // The new field goes before the topmost selected item; with items at 2 and 5 selected
            // it is inserted at 2, and the old item at 2 moves to 3.
            var index = SelectedItems.Select(x => Fields.IndexOf(x as XRPivotGridFieldDiagramItem)).Min();
            var field = new XRPivotGridField();
            AddFieldToCollection(field, index);
            SetSelectedItems(Fields[index].Yield());
        }
        protected bool CanInsert() {
            return SelectedItems != null && SelectedItems.Count > 0;
        }
        public void Remove() {
            // Indices are sorted and then removed from highest to lowest, so earlier removals
            // never shift the positions still to be removed.
            int[] indices = SelectedItems.Select(x => Fields.IndexOf(x as XRPivotGridFieldDiagramItem)).OrderBy(x => x).ToArray();
            // The selection is cleared first so SelectedItems never holds an item that has already
            // left Fields.
            SetSelectedItems(null);
            int minIndex = indices[0];
            for(int i = indices.Length - 1; i >= 0; i--)
                Fields.RemoveAt(indices[i]);
            // This selects the item that slid into the first removed slot. For example, with 5
            // fields, removing indices 1 and 3 leaves 3 fields, and index 1 is selected. If the
            // tail was removed, the last item is selected. If nothing is left, With yields null
            // and the selection stays empty.
            if(minIndex < Fields.Count) {
                SetSelectedItems(Fields.ElementAt(minIndex).Yield());
            } else {
                SetSelectedItems(Fields.LastOrDefault().With(x => x.Yield()));
            }
        }
        protected bool CanRemove() {
            return SelectedItems != null && SelectedItems.Count > 0;
        }
        public void Retrieve() {
            if(Fields.Any()) {
                bool canRetrieve = false;
                // The confirmation appears only when there are fields to lose, and only a Yes
                // answer lets the clear and repopulate go ahead.
                doWithMessageBoxService(dialog => {
                    if(dialog.ShowMessage("The collection will be cleared and then populated with entries, for each field in the bound data source.\r\nDo you wish to continue?", "Confirmation", MessageButton.YesNo, MessageIcon.Question) == MessageResult.Yes) canRetrieve = true;
                });
                if(!canRetrieve) return;
            }
            ClearFields();
            foreach(string fieldName in FieldList) {
                // Each data source field becomes a new field in the filter area, and
                // AddFieldToCollection gives each one a unique name.
                AddFieldToCollection(new XRPivotGridField(fieldName, PivotArea.FilterArea));
            }
            SetSelectedItems(Fields.FirstOrDefault().With(x => x.Yield()));
        }
        /// <summary>
        /// A missing or empty field list disables Retrieve.
        /// </summary>
        protected bool CanRetrieve() {
            if(FieldList == null)
                return false;
            return FieldList.Length > 0;
        }
        public void MoveUp() {
            int oldIndex = Fields.IndexOf(SelectedItems.First() as XRPivotGridFieldDiagramItem);
            MoveField(oldIndex, oldIndex - 1);
        }
        protected bool CanMoveUp() {
            // Only a single selected item that is not already first can move; on an empty list,
            // FirstOrDefault is null.
            return SelectedItems != null && !SelectedItems.Contains(Fields.FirstOrDefault()) && SelectedItems.Count == 1;
        }
        public void MoveDown() {
            int oldIndex = Fields.IndexOf(SelectedItems.First() as XRPivotGridFieldDiagramItem);
            MoveField(oldIndex, oldIndex + 1);
        }
        protected bool CanMoveDown() {
            return SelectedItems != null && !SelectedItems.Contains(Fields.LastOrDefault()) && SelectedItems.Count == 1;
        }
        [SuppressMessage("Microsoft.Usage", "CA2233:OperationsShouldNotOverflow", MessageId="index - 1")]
        public void AddField(DragEventArgs args) {
            // The drop position sets the insert index, and the dragged data is expected to carry
            // the field name as a string.
            int index = GetFieldsInsertIndex(args);
            string fieldName = args.Data.GetData(typeof(string)) as string;
            PivotArea area = PivotArea.ColumnArea;
            // For an OLAP source, measure names go to the data area, and every other name goes to
            // the column area.
            if(PivotGridHelper.IsOLAPDataSource(GetXRPivotGrid()) && IsMeasureFieldName(fieldName)) {
                area = PivotArea.DataArea;
            }
            XRPivotGridField field = new XRPivotGridField(fieldName, area);
            AddFieldToCollection(field, index);
            SetSelectedItems(Fields[index].Yield());
        }
        protected override void OnIsSelectedChanged() {
            base.OnIsSelectedChanged();
            if(!IsSelected)
                return;
            // The field list and the diagram items are refreshed on every selection of the page,
            // not only once.
            FieldList = PivotGridHelper.GetData(GetXRPivotGrid()).GetFieldList();
            ConfigureFieldDiagramItems();
        }
        bool IsMeasureFieldName(string fieldName) {
            // The check ignores case through ToUpper, so a name such as "[Measures].[Sales]"
            // counts as a measure.
            return fieldName.ToUpper().Contains("[MEASURES]");
        }
        int GetFieldsInsertIndex(DragEventArgs args) {
            var fieldList = (ListBoxEdit)args.Source;
            // The drop point is hit-tested and the search walks up to the enclosing list item. A
            // drop on empty space finds none and appends the field, while a drop on an item
            // inserts the field before that item.
            var listBoxItem = LayoutHelper.FindParentObject<ListBoxEditItem>(VisualTreeHelper.HitTest(fieldList, args.GetPosition(fieldList)).VisualHit);
            if(listBoxItem == null)
                return Fields.Count;
            return Fields.IndexOf(listBoxItem.Content as XRPivotGridFieldDiagramItem);
        }
        void SetSelectedItems(IEnumerable<object> items) {
            // A null sequence leaves SelectedItems null instead of an empty list.
            SelectedItems = items.With(x => x.ToList());
        }
        void AddFieldToCollection(XRPivotGridField field, int? index = null) {
            // The field gets a unique name from the designer host before its diagram item is
            // created.
            field.SetNameCore(GetDesignerHost().CreateValidName(field));
            var item = (XRPivotGridFieldDiagramItem)GetDiagram().ItemFactory(field);
            // Field items get an empty selection layer.
            item.SelectionLayer = EmptySelectionLayer.Instance;
            Fields.Insert(index ?? Fields.Count, item);
        }
        void ClearFields() {
            SetSelectedItems(null);
            Fields.Clear();
        }
        void MoveField(int oldIndex, int newIndex) {
            Fields.Move(oldIndex, newIndex);
        }
        void ConfigureFieldDiagramItems() {
            // The grid's fields are copied out before its collection and Fields are cleared, so
            // each one can be wrapped in a new diagram item and added back in its original order.
            var fields = GetXRPivotGrid().Fields.Cast<XRPivotGridField>().ToList();
            GetXRPivotGrid().Fields.Clear();
            ClearFields();
            foreach(XRPivotGridField field in fields) {
                var fieldDiagramItem = (XRPivotGridFieldDiagramItem)GetDiagram().ItemFactory(field);
                Fields.Add(fieldDiagramItem);
            }
        }
        DesignerHost GetDesignerHost() {
            return (DesignerHost)GetDiagram().RootItem.DesignerHost;
        }
    }
}
