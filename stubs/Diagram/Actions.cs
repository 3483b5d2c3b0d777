// Plain stand-in for the framework's diagram edit actions (DevExpress.Diagram.Core.Native), written from the library's calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using DevExpress.Diagram.Core.InteractiveLayout;
using DevExpress.Utils;

namespace DevExpress.Diagram.Core.Native {
    public static class TransactionExtensions {
        public static void SetItemProperty(this ITransaction transaction, IDiagramItem item, object value, PropertyDescriptor property) {
            PropertyActions.SetProperty(transaction, value, item, property, x => new DiagramItemFinder(x));
        }
        public static void SetProperty<T>(this ITransaction transaction, object value, T component, PropertyDescriptor property, Func<T, IItemFinder<T>> getFinder) {
            PropertyActions.SetProperty(transaction, value, component, property, getFinder);
        }
        public static void SetProperty<T, TProperty>(this ITransaction transaction, TProperty value, T component, Expression<Func<T, TProperty>> property, Func<T, IItemFinder<T>> getFinder) {
            PropertyActions.SetProperty(transaction, value, component, PropertyDescriptorHelper.GetProperty(property), getFinder);
        }
        public static void AddItem(this ITransaction transaction, IDiagramItem item, IDiagramItem owner, int? index = null) { AddRemoveDiagramItemActions.AddItem(transaction, item, owner, index); }
        public static void RemoveItem(this ITransaction transaction, IDiagramItem item) { AddRemoveDiagramItemActions.RemoveItem(transaction, item); }
    }
    public static class PropertyActions {
        public static void SetProperty<T>(ITransaction transaction, object value, T component, PropertyDescriptor property, Func<T, IItemFinder<T>> getFinder) {
            transaction.Execute(new PropertyState(new BoxFinder<T>(getFinder(component)), property, value), Swap, Swap);
        }
        public static void ResetProperty<T>(ITransaction transaction, T component, PropertyDescriptor property, Func<T, IItemFinder<T>> getFinder) {
            var finder = getFinder(component);
            transaction.Execute(new PropertyState(new BoxFinder<T>(finder), property, property.GetValue(component)), state => { var old = Swap(state); property.ResetValue(finder.FindItem()); return old; }, Swap);
        }
        public static void SetMultipleItemsPropertyValues<TRoot, T>(ITransaction transaction, IEnumerable<TRoot> items, PropertyDescriptor property, IEnumerable<object> values, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent, object mergeInfo = null) {
            foreach(var pair in items.Zip(values, (item, value) => new { item, value }))
                transaction.Execute(new PropertyState(new BoxFinder<T>(new ComponentFinder<TRoot, T>(getFinder(pair.item), getComponent)), property, pair.value), Swap, Swap);
        }
        public static void ResetMultipleItemsPropertyValues<TRoot, T>(ITransaction transaction, IEnumerable<TRoot> items, PropertyDescriptor property, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
            foreach(var item in items) ResetProperty(transaction, getComponent(item), property, x => new ComponentFinder<TRoot, T>(getFinder(item), getComponent));
        }
        static PropertyState Swap(PropertyState state) {
            object component = state.Finder.FindItem();
            var old = state.Property.GetValue(component);
            state.Property.SetValue(component, state.Value);
            return new PropertyState(state.Finder, state.Property, old);
        }
        sealed class PropertyState {
            public PropertyState(IItemFinder<object> finder, PropertyDescriptor property, object value) { Finder = finder; Property = property; Value = value; }
            public readonly IItemFinder<object> Finder;
            public readonly PropertyDescriptor Property;
            public readonly object Value;
        }
        sealed class ComponentFinder<TRoot, T> : IItemFinder<T> {
            readonly IItemFinder<TRoot> root; readonly Func<TRoot, T> getComponent;
            public ComponentFinder(IItemFinder<TRoot> root, Func<TRoot, T> getComponent) { this.root = root; this.getComponent = getComponent; }
            public T FindItem() { return getComponent(root.FindItem()); }
        }
        sealed class BoxFinder<T> : IItemFinder<object> {
            readonly IItemFinder<T> finder;
            public BoxFinder(IItemFinder<T> finder) { this.finder = finder; }
            public object FindItem() { return finder.FindItem(); }
        }
    }
    public class AddRemoveActions : IAddRemoveActions {
        public void RemoveItem<T>(ITransaction transaction, IItemFinder<IList<T>> owner, int index) {
            transaction.Execute(new { Owner = owner, Index = index, Item = owner.FindItem()[index] }, state => { state.Owner.FindItem().RemoveAt(state.Index); return state; }, state => { state.Owner.FindItem().Insert(state.Index, state.Item); return state; });
        }
        public void InsertItem<T>(ITransaction transaction, IItemFinder<IList<T>> owner, T item, int index) {
            transaction.Execute(new { Owner = owner, Index = index, Item = item }, state => { state.Owner.FindItem().Insert(state.Index, state.Item); return state; }, state => { state.Owner.FindItem().RemoveAt(state.Index); return state; });
        }
    }
    public static class DiagramPropertyActions {
        public static void SetItemProperty(ITransaction transaction, IDiagramItem item, object value, PropertyDescriptor property) { transaction.SetItemProperty(item, value, property); }
    }
    public sealed class ItemAddInfo {
        public ItemAddInfo(IDiagramItem item, IDiagramItem owner, int? index = null) { Item = item; Owner = owner; Index = index; }
        public IDiagramItem Item { get; private set; }
        public IDiagramItem Owner { get; private set; }
        public int? Index { get; private set; }
    }
    public static class AddRemoveDiagramItemActions {
        public static void AddItem(ITransaction transaction, IDiagramItem item, IDiagramItem owner, int? index = null) {
            transaction.Execute(new { Item = item, OwnerFinder = new DiagramItemFinder(owner), Index = index ?? owner.NestedItems.Count }, state => {
                state.OwnerFinder.FindItem().NestedItems.Insert(state.Index, state.Item);
                return state;
            }, state => {
                state.OwnerFinder.FindItem().NestedItems.RemoveAt(state.Index);
                return state;
            });
        }
        public static void AddItems(ITransaction transaction, IDiagramControl diagram, IEnumerable<ItemAddInfo> items) {
            foreach(var info in items) AddItem(transaction, info.Item, info.Owner, info.Index);
        }
        public static void RemoveItem(ITransaction transaction, IDiagramItem item) {
            var owner = item.Owner;
            transaction.Execute(new { Item = item, OwnerFinder = new DiagramItemFinder(owner), Index = owner.NestedItems.IndexOf(item) }, state => {
                state.OwnerFinder.FindItem().NestedItems.RemoveAt(state.Index);
                return state;
            }, state => {
                state.OwnerFinder.FindItem().NestedItems.Insert(state.Index, state.Item);
                return state;
            });
        }
        public static void RemoveItems(ITransaction transaction, IEnumerable<IDiagramItem> items) { foreach(var item in items.ToArray()) RemoveItem(transaction, item); }
        public static void RemoveItems(ITransaction transaction, IDiagramControl diagram, IEnumerable<IDiagramItem> items) { RemoveItems(transaction, items); }
    }
    public static class ExecuteWithSelectionRestoreHelper {
        public static WrappedExecuteHelper Create(IDiagramControl diagram, bool allowMerge, RestoreSelectionInfo restoreSelection = null, object description = null) { return new WrappedExecuteHelper(diagram.UndoManager); }
    }
    public sealed class RestoreSelectionInfo {
        RestoreSelectionInfo(IDiagramItem[] items) { Items = items; }
        public IDiagramItem[] Items { get; private set; }
        public static RestoreSelectionInfo RestoreSpecificItems(params IDiagramItem[] items) { return new RestoreSelectionInfo(items); }
    }
    public static class MoveHelper {
        public static void DoMoveItems(IDiagramControl diagram, ITransaction transaction, ItemMoveInfo[] items, bool allowSnap = false, bool updateLayout = true) {
            foreach(var info in items) {
                if(info.IsDelete) { AddRemoveDiagramItemActions.RemoveItem(transaction, info.Item); continue; }
                if(info.Owner != null && info.Item.Owner != info.Owner) {
                    if(info.Item.Owner != null) AddRemoveDiagramItemActions.RemoveItem(transaction, info.Item);
                    AddRemoveDiagramItemActions.AddItem(transaction, info.Item, info.Owner, info.Index);
                }
                if(info.Bounds != null) {
                    var bounds = info.Bounds.Value.Rect;
                    var parentBounds = info.Owner != null ? info.Owner.ActualDiagramBounds() : new Rect();
                    transaction.SetItemProperty(info.Item, new Point(bounds.X - parentBounds.X, bounds.Y - parentBounds.Y), DiagramItemProperties.PositionProperty);
                    transaction.SetItemProperty(info.Item, bounds.Width, DiagramItemProperties.WidthProperty);
                    transaction.SetItemProperty(info.Item, bounds.Height, DiagramItemProperties.HeightProperty);
                    // The item's controller carries the new bounds on to what it stands for (e.g. a report control's location and size).
                    var adjustment = info.Item.Controller.CreateLayoutAdjustment(info.Bounds.Value, null, new DesiredDiagram(diagram));
                    if(adjustment != null && adjustment.HasChanges) adjustment.Apply(transaction);
                }
            }
        }
    }
    public static class SelectionActions {
        public static void ExecuteInTransaction(IDiagramControl diagram, ITransaction rootTransaction, bool allowMerge, Action<ITransaction> action) {
            if(rootTransaction != null) action(rootTransaction); else diagram.UndoManager.Execute(action);
        }
        public static void ExecuteWithSelectionRestore(IDiagramControl diagram, Action<ITransaction> action, RestoreSelectionInfo restoreSelection = null, bool allowMerge = false, object description = null) {
            var selection = diagram.SelectedItems.ToArray();
            diagram.UndoManager.Execute(action);
            diagram.SelectItems(restoreSelection != null ? restoreSelection.Items : selection, ModifySelectionMode.ReplaceSelection);
        }
        public static void ExecuteWithDisabledLiveLayoutAndSelectionRestore(IDiagramControl diagram, Action<ITransaction> action, RestoreSelectionInfo restoreSelection = null, bool allowMerge = false) { ExecuteWithSelectionRestore(diagram, action, restoreSelection, allowMerge); }
        public static void ExecuteWithDisabledLiveLayoutAndBeginEndUpdateAndSelectionRestore(IDiagramControl diagram, Action<ITransaction> action, RestoreSelectionInfo restoreSelection = null, bool allowMerge = false) { ExecuteWithSelectionRestore(diagram, action, restoreSelection, allowMerge); }
        public static void ExecuteDoMoveItems(IDiagramControl diagram, ITransaction rootTransaction, bool allowMerge, ItemMoveInfo[] items, bool updateLayout) {
            ExecuteInTransaction(diagram, rootTransaction, allowMerge, transaction => MoveHelper.DoMoveItems(diagram, transaction, items, false, updateLayout));
        }
    }
    public static class DiagramItemProperties {
        public static readonly PropertyDescriptor PositionProperty = TypeDescriptor.GetProperties(typeof(IDiagramItemBounds))["Position"];
        public static readonly PropertyDescriptor WidthProperty = TypeDescriptor.GetProperties(typeof(IDiagramItemBounds))["Width"];
        public static readonly PropertyDescriptor HeightProperty = TypeDescriptor.GetProperties(typeof(IDiagramItemBounds))["Height"];
    }
    public interface IDiagramItemBounds {
        Point Position { get; set; }
        double Width { get; set; }
        double Height { get; set; }
    }
    public static class DiagramItemExtensions {
        public static IDiagramItem ParentItem(this IDiagramItem item) { return item.Owner; }
        public static IDiagramItem RootItem(this IDiagramItem item) { while(item.Owner != null) item = item.Owner; return item; }
        public static IDiagramRoot RootItem(this IDiagramControl diagram) { return diagram.RootItem; }
        public static IList<IDiagramItem> Items(this IDiagramControl diagram) { return diagram.RootItem.NestedItems; }
        public static IDiagramControl GetRootDiagram(this IDiagramItem item) { return item.Diagram; }
        public static IEnumerable<T> GetParentsOnly<T>(this IEnumerable<T> items) where T : IDiagramItem { return items.GetParentsOnly(x => x); }
        public static IEnumerable<T> GetParentsOnly<T>(this IEnumerable<T> items, Func<T, IDiagramItem> getItem) {
            var set = new HashSet<IDiagramItem>(items.Select(getItem));
            return items.Where(x => { for(var owner = getItem(x).Owner; owner != null; owner = owner.Owner) if(set.Contains(owner)) return false; return true; }).ToList();
        }
        public static IDiagramItem GetInsertTargetByPrimarySelection(this IDiagramControl diagram) { return diagram.PrimarySelection ?? diagram.RootItem; }
        public static IEnumerable<IDiagramItem> GetSelfAndChildren(this IDiagramItem item) { yield return item; foreach(var nested in item.NestedItems) foreach(var x in nested.GetSelfAndChildren()) yield return x; }
        public static void SelectItem(this IDiagramControl diagram, IDiagramItem item, ModifySelectionMode mode = ModifySelectionMode.ReplaceSelection) { diagram.SelectItems(item == null ? new IDiagramItem[0] : new[] { item }, mode); }
        public static DiagramItemFinder GetFinder(this IDiagramItem item) { return new DiagramItemFinder(item); }
        public static int GetIndexInOwnerCollection(this IDiagramItem item) { return item.Owner == null ? -1 : item.Owner.NestedItems.IndexOf(item); }
        public static Rect ActualBounds(this IDiagramItem item) {
            var bounds = item as IDiagramItemBounds;
            return bounds == null ? Rect.Empty : new Rect(bounds.Position, new Size(bounds.Width, bounds.Height));
        }
        public static Rect ActualDiagramBounds(this IDiagramItem item) {
            var rect = item.ActualBounds();
            if(rect.IsEmpty) return rect;
            for(var owner = item.Owner; owner != null; owner = owner.Owner) {
                var ownerBounds = owner.ActualBounds();
                if(!ownerBounds.IsEmpty) rect.Offset(ownerBounds.X, ownerBounds.Y);
            }
            return rect;
        }
        public static Rect_Angle RotatedDiagramBounds(this IDiagramItem item) { return new Rect_Angle(item.ActualDiagramBounds(), item.Angle); }
        // The bounds are in the owner's coordinates, as ActualBounds gives them.
        public static void SetBounds(this IDiagramItem item, Rect bounds) {
            var target = item as IDiagramItemBounds;
            if(target == null) return;
            target.Position = bounds.Location;
            target.Width = bounds.Width;
            target.Height = bounds.Height;
        }
        public static Point GetItemRelativePosition(this IDiagramItem item, Point diagramPoint) {
            var bounds = item.ActualDiagramBounds();
            return bounds.IsEmpty ? diagramPoint : new Point(diagramPoint.X - bounds.X, diagramPoint.Y - bounds.Y);
        }
        public static Rect GetItemRelativeRect(this IDiagramItem item, Rect diagramRect) {
            return new Rect(item.GetItemRelativePosition(diagramRect.Location), diagramRect.Size);
        }
        public static Rect GetDiagramRect(this IDiagramItem item, Rect itemRect) {
            var bounds = item.ActualDiagramBounds();
            if(!bounds.IsEmpty) itemRect.Offset(bounds.X, bounds.Y);
            return itemRect;
        }
    }
    public sealed class SnapResult {
        public SnapResult(Rect result) { Result = result; }
        public Rect Result { get; private set; }
    }
    public sealed class SnapInfo {
        public SnapInfo(IDiagramItem target) { Target = target; }
        public IDiagramItem Target { get; private set; }
        /// <summary>
        /// This stub returns the rectangle exactly as given, so nothing is snapped. The framework's
        /// diagram control moves the rectangle to the grid or to nearby items when snapping is on.
        /// </summary>
        public SnapResult SnapRectLocation(Rect rect) { return new SnapResult(rect); }
    }
    public static class DiagramControlExtensions {
        public static SnapInfo GetSnapInfo(this IDiagramControl diagram, IDiagramItem target = null) { return new SnapInfo(target); }
        public static void DrawItem(this IDiagramControl diagram, IDiagramItem item, IDiagramItem owner, Rect bounds) {
            SelectionActions.ExecuteWithSelectionRestore(diagram, transaction => MoveHelper.DoMoveItems(diagram, transaction, new[] { ItemMoveInfo.Move(item, owner, new Rect_Angle(bounds)) }), RestoreSelectionInfo.RestoreSpecificItems(new[] { item }));
        }
    }
    public static class AnchorsHelper {
        public static Rect AnchorBounds(Rect oldContainerBounds, Rect newContainerBounds, Rect bounds, Sides anchors) {
            double left = bounds.Left - oldContainerBounds.Left + newContainerBounds.Left, right = left + bounds.Width;
            if((anchors & Sides.Right) != 0) { right = newContainerBounds.Right - (oldContainerBounds.Right - bounds.Right); if((anchors & Sides.Left) == 0) left = right - bounds.Width; }
            double top = bounds.Top - oldContainerBounds.Top + newContainerBounds.Top, bottom = top + bounds.Height;
            if((anchors & Sides.Bottom) != 0) { bottom = newContainerBounds.Bottom - (oldContainerBounds.Bottom - bounds.Bottom); if((anchors & Sides.Top) == 0) top = bottom - bounds.Height; }
            return new Rect(new Point(left, top), new Point(Math.Max(left, right), Math.Max(top, bottom)));
        }
    }
    public static class ContainerLayoutBehaviorHelper {
        public static ItemBoundsInfo CalculateNestedItemAdjustedBounds(IDiagramItem container, ItemBoundsInfo containerBoundsInfo, Thickness padding, IDiagramItem item, Sides anchors, Func<Rect, Rect, Rect, Sides, Rect> anchorBounds, bool allowResize) {
            var bounds = anchorBounds(container.ActualDiagramBounds(), containerBoundsInfo.DiagramBounds.Rect, item.ActualDiagramBounds(), anchors);
            return new ItemBoundsInfo(Orientations.None, item, new Rect_Angle(bounds));
        }
    }
    public static class PropertyDescriptorHelper {
        public static PropertyDescriptor ConcatAttributes(this PropertyDescriptor property, params Attribute[] attributes) { return TypeDescriptor.CreateProperty(property.ComponentType, property, attributes); }
        // A model's properties are its components' (read on the main one, written on each), so the caller's transaction records their change.
        public static PropertyDescriptorCollection GetPropertyDescriptors(this object component) {
            var provider = (component as IMultiModel)?.PropertiesProvider as IComponentPropertiesProvider;
            return provider != null ? provider.ComponentProperties : TypeDescriptor.GetProperties(component);
        }
        // The properties of a component, which is the value of property on owner (listed by property's converter when it
        // lists them); without a property, the component's own: a selection tools model's are its tool properties.
        public static PropertyDescriptorCollection GetPropertyValueDescriptorsCore(object owner, object component, PropertyDescriptor property) {
            if(component == null) return PropertyDescriptorCollection.Empty;
            if(property == null) return component is IToolPropertiesModel ? ((IToolPropertiesModel)component).ToolProperties : component.GetPropertyDescriptors();
            return property.Converter != null && property.Converter.GetPropertiesSupported() ? property.Converter.GetProperties(component) : TypeDescriptor.GetProperties(component);
        }
        public static PropertyDescriptor GetProperty<T, TProperty>(this Expression<Func<T, TProperty>> expression) {
            var member = (MemberExpression)expression.Body;
            return TypeDescriptor.GetProperties(typeof(T))[member.Member.Name];
        }
    }
}
