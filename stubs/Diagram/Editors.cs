// Plain stand-in for the framework's collection editors (DevExpress.Xpf.Diagram.Native), written from the library's calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.ComponentModel;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Utils;

namespace DevExpress.Xpf.Diagram.Native {
    public interface ICollectionEditorController {
        DiagramItem GetCollectionOwner();
        ITransaction GetEditorTransaction();
        IEnumerable<IMultiModel> GetCollectionEditorItems();
        void Add(object item);
        void Insert(int index, object item);
        void RemoveAt(int index);
        void DoWithEditorItems(Action<int> action, Func<IMultiModel, bool> predicate, bool reverse, bool singleItem = false);
        int GeNextEditorItemIndex(int index, bool moveDown);
    }
    public sealed class CollectionEditorController : ICollectionEditorController {
        readonly ICollectionModel model;
        readonly Predicate<IMultiModel> isEditorItem;
        readonly IAddRemoveActions actions;
        readonly WrappedExecuteHelper executeHelper;
        // The editor's items are those its predicate picks (an index is still the collection's); its actions, else plain ones, add and remove them.
        public CollectionEditorController(ICollectionModel model, Predicate<IMultiModel> isEditorItem, IAddRemoveActions actions) {
            this.model = model;
            this.isEditorItem = isEditorItem;
            this.actions = actions ?? new AddRemoveActions();
            var owner = GetCollectionOwner() as IDiagramItem;
            executeHelper = owner != null && owner.Diagram != null ? ExecuteWithSelectionRestoreHelper.Create(owner.Diagram, false) : null;
            var edited = model as IEditedCollectionModel;
            if(edited != null) edited.EditorTransaction = GetEditorTransaction;
        }
        public DiagramItem GetCollectionOwner() { return model.OwnerObject as DiagramItem; }
        public ITransaction GetEditorTransaction() { return executeHelper != null ? executeHelper.Transaction : null; }
        public IEnumerable<IMultiModel> GetCollectionEditorItems() { return model.Where(x => isEditorItem(x)); }
        public void Add(object item) { Insert(model.Count, item); }
        public void Insert(int index, object item) { Execute(transaction => model.InsertItem(transaction, actions, index, item)); }
        public void RemoveAt(int index) { Execute(transaction => model.RemoveItemAt(transaction, actions, index)); }
        // An edit is recorded in the editor's transaction, so a commit undoes as one step and a rollback restores the collection.
        void Execute(Action<ITransaction> edit) {
            var transaction = GetEditorTransaction();
            if(transaction != null) edit(transaction); else new UndoManager().Execute(edit);
        }
        IEnumerable<int> EditorItemIndices { get { return Enumerable.Range(0, model.Count).Where(i => isEditorItem(model[i])); } }
        public void DoWithEditorItems(Action<int> action, Func<IMultiModel, bool> predicate, bool reverse, bool singleItem = false) {
            var indices = EditorItemIndices.Where(i => predicate(model[i]));
            if(reverse) indices = indices.Reverse();
            if(singleItem) indices = indices.Take(1);
            foreach(var index in indices.ToArray()) action(index);
        }
        // The index of the neighbouring editor item below or above, or the index itself where there is none.
        public int GeNextEditorItemIndex(int index, bool moveDown) {
            var indices = EditorItemIndices.Where(i => moveDown ? i > index : i < index).DefaultIfEmpty(index);
            return moveDown ? indices.First() : indices.Last();
        }
        public void Commit() { if(executeHelper != null) executeHelper.Commit(); }
        public void Rollback() { if(executeHelper != null) executeHelper.Rollback(); }
    }
    public abstract class CollectionEditorBase : Control {
        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register("EditValue", typeof(IMultiModel), typeof(CollectionEditorBase), new PropertyMetadata(null, (d, e) => ((CollectionEditorBase)d).OnEditValueChanged()));
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof(IMultiModel), typeof(CollectionEditorBase), new PropertyMetadata(null, (d, e) => ((CollectionEditorBase)d).OnSelectedItemChanged()));
        static readonly DependencyPropertyKey EditorItemsPropertyKey = DependencyProperty.RegisterReadOnly("EditorItems", typeof(ICollectionView), typeof(CollectionEditorBase), new PropertyMetadata(null));
        public static readonly DependencyProperty EditorItemsProperty = EditorItemsPropertyKey.DependencyProperty;
        protected ICollectionEditorController controller;
        // The items the view lists: the collection's editor items (IsEditorItem), picked anew when a property of the editor's own changes (the annotations' AnnotatedComponent).
        public ICollectionView EditorItems { get { return (ICollectionView)GetValue(EditorItemsProperty); } }
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e) {
            base.OnPropertyChanged(e);
            if(EditorItems != null && !e.Property.ReadOnly && e.Property.OwnerType.IsSubclassOf(typeof(CollectionEditorBase))) EditorItems.Refresh();
        }
        public IMultiModel EditValue { get { return (IMultiModel)GetValue(EditValueProperty); } set { SetValue(EditValueProperty, value); } }
        public IMultiModel SelectedItem { get { return (IMultiModel)GetValue(SelectedItemProperty); } set { SetValue(SelectedItemProperty, value); } }
        public object EditableCollectionModel { get; protected set; }
        public virtual Predicate<IMultiModel> IsEditorItem { get { return x => true; } }
        public virtual IAddRemoveActions AddRemoveActions { get { return null; } }
        public virtual object CreateItem() { return null; }
        protected virtual void AddItem(object item) { if(controller != null) controller.Add(item ?? CreateItem()); }
        protected virtual void RemoveItem() { if(controller != null) controller.DoWithEditorItems(controller.RemoveAt, ItemIsSelected, true); }
        // The selected item goes past its neighbouring editor item, and stays selected.
        protected virtual void MoveItems(bool moveDown) {
            var model = (ICollectionModel)EditableCollectionModel;
            controller.DoWithEditorItems(index => {
                var next = controller.GeNextEditorItemIndex(index, moveDown);
                var item = model.GetItem(index);
                controller.RemoveAt(index);
                controller.Insert(next, item);
                SetSelected(model[next]);
            }, ItemIsSelected, false, true);
        }
        bool CanMove(bool moveDown) {
            var index = SelectedItem != null ? ((ICollectionModel)EditableCollectionModel).IndexOf(SelectedItem) : -1;
            return index >= 0 && controller.GeNextEditorItemIndex(index, moveDown) != index;
        }
        protected void RemoveAllItems() { if(controller != null) controller.DoWithEditorItems(controller.RemoveAt, x => true, true); }
        protected virtual void SetSelected(object item) { SelectedItem = item as IMultiModel; }
        protected virtual bool ItemIsSelected(object item) { return ReferenceEquals(item, SelectedItem); }
        protected virtual void OnSelectedItemChanged() { }
        // A new collection ends the edit of the previous one and begins its own; Commit and Rollback
        // (or their commands, which the editor's view binds) end it with or without its changes and begin the next.
        protected virtual void OnEditValueChanged() {
            EndEdit();
            EditableCollectionModel = EditValue;
            var model = EditValue as ICollectionModel;
            controller = model != null ? new CollectionEditorController(model, x => IsEditorItem(x), AddRemoveActions) : null;
            SetValue(EditorItemsPropertyKey, model != null ? new ListCollectionView((System.Collections.IList)model) { Filter = x => IsEditorItem((IMultiModel)x) } : null);
            if(controller != null) OnBeginEditCollection();
        }
        // The editor's view binds these: add a new item (the editor's AddItem makes it, or CreateItem), remove or move the selected ones.
        public System.Windows.Input.ICommand AddItemCommand { get { return addItemCommand ?? (addItemCommand = new DevExpress.Mvvm.DelegateCommand(() => AddItem(null), () => controller != null)); } }
        public System.Windows.Input.ICommand RemoveItemCommand { get { return removeItemCommand ?? (removeItemCommand = new DevExpress.Mvvm.DelegateCommand(RemoveItem, () => controller != null && CanExecuteRemoveItemCommand())); } }
        public System.Windows.Input.ICommand MoveUpCommand { get { return moveUpCommand ?? (moveUpCommand = new DevExpress.Mvvm.DelegateCommand(() => MoveItems(false), () => controller != null && CanExecuteMoveUpCommand())); } }
        public System.Windows.Input.ICommand MoveDownCommand { get { return moveDownCommand ?? (moveDownCommand = new DevExpress.Mvvm.DelegateCommand(() => MoveItems(true), () => controller != null && CanExecuteMoveDownCommand())); } }
        System.Windows.Input.ICommand addItemCommand, removeItemCommand, moveUpCommand, moveDownCommand;
        public System.Windows.Input.ICommand CommitCommand { get { return commitCommand ?? (commitCommand = new DevExpress.Mvvm.DelegateCommand(Commit, () => controller != null && Validate())); } }
        public System.Windows.Input.ICommand RollbackCommand { get { return rollbackCommand ?? (rollbackCommand = new DevExpress.Mvvm.DelegateCommand(Rollback, () => controller != null)); } }
        System.Windows.Input.ICommand commitCommand, rollbackCommand;
        public void Commit() {
            if(controller == null || !Validate()) return;
            BeforeCommitAction();
            // The committed step refreshes the grid's rows, which may give the editor its collection anew and begin a new edit;
            // else (no step, or no grid that refreshes) the next edit begins over the same collection.
            var committed = controller;
            ((CollectionEditorController)controller).Commit();
            if(controller == committed) OnEditValueChanged();
        }
        public void Rollback() {
            if(controller == null) return;
            BeforeRollBackAction();
            ((CollectionEditorController)controller).Rollback();
            OnEditValueChanged();
        }
        void EndEdit() {
            if(controller == null) return;
            OnEndEditCollection();
            controller = null;
        }
        protected virtual bool CanExecuteRemoveItemCommand() { return SelectedItem != null; }
        protected virtual bool CanExecuteMoveUpCommand() { return CanMove(false); }
        protected virtual bool CanExecuteMoveDownCommand() { return CanMove(true); }
        protected virtual bool Validate() { return true; }
        internal virtual void OnBeginEditCollection() { }
        internal virtual void OnEndEditCollection() { }
        internal virtual void BeforeCommitAction() { }
        internal virtual void BeforeRollBackAction() { }
    }
}
