// Plain stand-in for the framework's diagram layout types (DevExpress.Diagram.Core.InteractiveLayout), written from the library's calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using DevExpress.Diagram.Core.InteractiveLayout.Native;
using DevExpress.Diagram.Core.Native;
using DevExpress.Utils;

namespace DevExpress.Diagram.Core.InteractiveLayout {
    public interface ILayoutBehavior<in T> {
        void UpdateLayout(T item);
        ItemBoundsInfo MeasureBounds(T item, IDesiredDiagram desiredDiagram);
        IMeasureInfo MeasureInfo(T item, ItemBoundsInfo info, IDesiredDiagram desiredDiagram);
        ItemsAdjustment ArrangeNestedItems(T item, ItemAdjustmentInfo info, IMeasuredDiagram measuredDiagram);
        RectArea GetMaxChildBounds(T item, IDiagramItem child, Side side, IMeasuredDiagram measuredDiagram);
        Size? GetMinResizingSize(T item, Sides sides, IMeasuredDiagram measuredDiagram);
    }
    public interface IAdjustment {
        bool HasChanges { get; }
        void Apply(ITransaction transaction);
        IEnumerable<IDiagramItem> Items { get; }
    }
    public class ItemBoundsInfo {
        public ItemBoundsInfo(Orientations stickyOrientations, IDiagramItem item, Rect_Angle diagramBounds) { StickyOrientations = stickyOrientations; Item = item; DiagramBounds = diagramBounds; }
        public Orientations StickyOrientations { get; private set; }
        public IDiagramItem Item { get; private set; }
        public Rect_Angle DiagramBounds { get; private set; }
    }
    public class ItemAdjustmentInfo {
        public ItemAdjustmentInfo(ItemBoundsInfo boundsInfo, IMeasureInfo measureInfo, bool isFixed) { BoundsInfo = boundsInfo; MeasureInfo = measureInfo; IsFixed = isFixed; }
        public ItemBoundsInfo BoundsInfo { get; private set; }
        public IMeasureInfo MeasureInfo { get; private set; }
        public bool IsFixed { get; private set; }
    }
    public class ItemsAdjustment {
        public ItemsAdjustment(IEnumerable<ItemAdjustmentInfo> items) { Items = items.ToArray(); }
        public IList<ItemAdjustmentInfo> Items { get; private set; }
    }
    public static class ItemsAdjustmentExtensions {
        public static ItemsAdjustment ToAdjustment(this IEnumerable<ItemAdjustmentInfo> items, IMeasuredDiagram measuredDiagram) { return new ItemsAdjustment(items); }
    }
    public interface IMeasureInfo { }
    public sealed class Item_Height {
        public Item_Height(Orientations stickyOrientations, IDiagramItem item, double height) { StickyOrientations = stickyOrientations; Item = item; Height = height; }
        public Orientations StickyOrientations { get; private set; }
        public IDiagramItem Item { get; private set; }
        public double Height { get; private set; }
    }
    public sealed class Item_Bounds {
        public Item_Bounds(Orientations stickyOrientations, IDiagramItem item, Rect bounds) { StickyOrientations = stickyOrientations; Item = item; Bounds = bounds; }
        public Orientations StickyOrientations { get; private set; }
        public IDiagramItem Item { get; private set; }
        public Rect Bounds { get; private set; }
    }
    public static class StackLayoutBehaviorHelper {
        public static IEnumerable<Item_Bounds> ConvertToBounds(IEnumerable<Item_Height> items, IDiagramItem owner, double width, Point location, IMeasuredDiagram measuredDiagram) {
            double top = location.Y;
            foreach(var item in items) {
                yield return new Item_Bounds(item.StickyOrientations, item.Item, new Rect(location.X, top, width, item.Height));
                top += item.Height;
            }
        }
    }
    public interface IDesiredDiagram { }
    public interface IMeasuredDiagram : IDesiredDiagram { }
    public interface IActualPaddingInfo { }
    public sealed class LayoutTraits {
        readonly Func<Sides, IMeasuredDiagram, Size?> getMinResizingSize;
        readonly Action updateLayout;
        LayoutTraits(Func<Sides, IMeasuredDiagram, Size?> getMinResizingSize, Action updateLayout) { this.getMinResizingSize = getMinResizingSize; this.updateLayout = updateLayout; }
        public Size? GetMinResizingSize(Sides sides, IMeasuredDiagram measuredDiagram) { return getMinResizingSize(sides, measuredDiagram); }
        public void UpdateLayout() { updateLayout(); }
        public static LayoutTraits Create<T>(T item, ILayoutBehavior<T> behavior) where T : IDiagramItem { return new LayoutTraits((sides, measured) => behavior.GetMinResizingSize(item, sides, measured), () => behavior.UpdateLayout(item)); }
    }
    public sealed class DefaultLayoutBehavior : ILayoutBehavior<IDiagramItem> {
        public static readonly DefaultLayoutBehavior Instance = new DefaultLayoutBehavior();
        public void UpdateLayout(IDiagramItem item) { }
        public ItemBoundsInfo MeasureBounds(IDiagramItem item, IDesiredDiagram desiredDiagram) { return null; }
        public IMeasureInfo MeasureInfo(IDiagramItem item, ItemBoundsInfo info, IDesiredDiagram desiredDiagram) { return null; }
        public ItemsAdjustment ArrangeNestedItems(IDiagramItem item, ItemAdjustmentInfo info, IMeasuredDiagram measuredDiagram) { return new ItemsAdjustment(Enumerable.Empty<ItemAdjustmentInfo>()); }
        public RectArea GetMaxChildBounds(IDiagramItem item, IDiagramItem child, Side side, IMeasuredDiagram measuredDiagram) { return RectArea.Infinite; }
        public Size? GetMinResizingSize(IDiagramItem item, Sides sides, IMeasuredDiagram measuredDiagram) { return new Size(0, 0); }
    }
    public class DesiredDiagram : IMeasuredDiagram {
        public readonly IDiagramControl diagram;
        public DesiredDiagram(IDiagramControl diagram) { this.diagram = diagram; }
    }
    public static class DesiredDiagramExtensions {
        public static IEnumerable<IDiagramItem> DesiredNestedItems(this IDiagramItem item, IDesiredDiagram desiredDiagram) { return item.NestedItems; }
        public static ItemBoundsInfo DesiredBoundsInfo(this IDiagramItem item, IDesiredDiagram desiredDiagram) { return null; }
        public static T DesiredBounds<T>(this IDiagramItem item, Func<Rect_Angle, T> getValue, Func<T> getDefault, IDesiredDiagram desiredDiagram) { var info = item.DesiredBoundsInfo(desiredDiagram); return info != null ? getValue(info.DiagramBounds) : getDefault(); }
        public static Thickness DesiredActualPadding(this IDiagramItem item, IDesiredDiagram desiredDiagram) { var control = item as System.Windows.Controls.Control; return control != null ? control.Padding : new Thickness(); }
    }
    public abstract class PropertyAdjustment<TValue> : IAdjustment {
        readonly IDiagramItem item;
        readonly PropertyDescriptor property;
        readonly Func<TValue> getValue;
        protected PropertyAdjustment(IDiagramItem item, PropertyDescriptor property, Func<TValue> getValue) { this.item = item; this.property = property; this.getValue = getValue; }
        public bool HasChanges { get { return !Equals(property.GetValue(item), getValue()); } }
        public void Apply(ITransaction transaction) { transaction.SetItemProperty(item, getValue(), property); }
        public IEnumerable<IDiagramItem> Items { get { yield return item; } }
    }
    public sealed class DoubleAdjustment : PropertyAdjustment<double> {
        public DoubleAdjustment(IDiagramItem item, PropertyDescriptor property, Func<double> getValue) : base(item, property, getValue) { }
    }
    public sealed class PointAdjustment : PropertyAdjustment<Point> {
        public PointAdjustment(IDiagramItem item, PropertyDescriptor property, Func<Point> getValue) : base(item, property, getValue) { }
    }
    public sealed class SizeAdjustment : IAdjustment {
        readonly IAdjustment core;
        public SizeAdjustment(IDiagramItem item, PropertyDescriptor property, Func<Size> getValue) { core = new Adjustment(item, property, getValue); }
        public SizeAdjustment(IDiagramItem item, PropertyDescriptor widthProperty, PropertyDescriptor heightProperty, Func<Size> getValue) {
            core = new CombinedAdjustment(new IAdjustment[] { new Adjustment<double>(item, widthProperty, () => getValue().Width), new Adjustment<double>(item, heightProperty, () => getValue().Height) });
        }
        public bool HasChanges { get { return core.HasChanges; } }
        public void Apply(ITransaction transaction) { core.Apply(transaction); }
        public IEnumerable<IDiagramItem> Items { get { return core.Items; } }
        sealed class Adjustment : PropertyAdjustment<Size> { public Adjustment(IDiagramItem item, PropertyDescriptor property, Func<Size> getValue) : base(item, property, getValue) { } }
        sealed class Adjustment<T> : PropertyAdjustment<T> { public Adjustment(IDiagramItem item, PropertyDescriptor property, Func<T> getValue) : base(item, property, getValue) { } }
    }
    public class ListLayoutBehavior : ILayoutBehavior<IDiagramList> {
        public void UpdateLayout(IDiagramList item) { }
        public ItemBoundsInfo MeasureBounds(IDiagramList item, IDesiredDiagram desiredDiagram) { return null; }
        public IMeasureInfo MeasureInfo(IDiagramList item, ItemBoundsInfo info, IDesiredDiagram desiredDiagram) { return null; }
        /// <summary>
        /// This stub returns no adjustments, so a list's nested items are never moved by it, unlike
        /// the library's list layout, which arranges its nested items one after another.
        /// </summary>
        public ItemsAdjustment ArrangeNestedItems(IDiagramList item, ItemAdjustmentInfo info, IMeasuredDiagram measuredDiagram) { return new ItemsAdjustment(Enumerable.Empty<ItemAdjustmentInfo>()); }
        public RectArea GetMaxChildBounds(IDiagramList item, IDiagramItem child, Side side, IMeasuredDiagram measuredDiagram) { return RectArea.Infinite; }
        public Size? GetMinResizingSize(IDiagramList item, Sides sides, IMeasuredDiagram measuredDiagram) { return NestedItemsBounds.MinSize(item, sides); }
    }
    static class NestedItemsBounds {
        // The least size that still holds the item's nested items (their bounds in the item's coordinates), in the directions the resized sides move.
        public static Size MinSize(IDiagramItem item, Sides sides) {
            var bounds = item.NestedItems.Select(x => x.ActualBounds()).Where(x => !x.IsEmpty).ToList();
            return ForSides(bounds.Select(x => x.Right).DefaultIfEmpty(0).Max(), bounds.Select(x => x.Bottom).DefaultIfEmpty(0).Max(), sides);
        }
        public static Size SizeOf(IDiagramItem item) { var bounds = item.ActualBounds(); return bounds.IsEmpty ? new Size() : bounds.Size; }
        public static Size ForSides(double width, double height, Sides sides) {
            return new Size((sides & (Sides.Left | Sides.Right)) != 0 ? Math.Max(width, 0) : 0, (sides & (Sides.Top | Sides.Bottom)) != 0 ? Math.Max(height, 0) : 0);
        }
    }
    public enum AdjustBoundaryBehavior { None, AutoAdjust, DisableOutOfBounds }
    public sealed class ItemMoveInfo {
        ItemMoveInfo(IDiagramItem item, IDiagramItem owner, Rect_Angle? bounds, int? index, bool isDelete) { Item = item; Owner = owner; Bounds = bounds; Index = index; IsDelete = isDelete; }
        public IDiagramItem Item { get; private set; }
        public IDiagramItem Owner { get; private set; }
        public Rect_Angle? Bounds { get; private set; }
        public int? Index { get; private set; }
        public bool IsDelete { get; private set; }
        public static ItemMoveInfo Move(IDiagramItem item, IDiagramItem owner, Rect_Angle bounds, int? index = null, bool isDelete = false) { return new ItemMoveInfo(item, owner, bounds, index, isDelete); }
        public static ItemMoveInfo Resize(IDiagramItem item, IDiagramItem owner, Rect_Angle bounds) { return new ItemMoveInfo(item, owner, bounds, null, false); }
        public static ItemMoveInfo Delete(IDiagramItem item) { return new ItemMoveInfo(item, item.Owner, null, null, true); }
    }
}
namespace DevExpress.Diagram.Core.InteractiveLayout.Native {
    public class StackLayoutBehavior : ILayoutBehavior<IDiagramStack> {
        readonly Func<IDiagramItem, bool> isFixedItem;
        public StackLayoutBehavior(Func<IDiagramItem, bool> isFixedItem) { this.isFixedItem = isFixedItem; }
        public void UpdateLayout(IDiagramStack item) { }
        public ItemBoundsInfo MeasureBounds(IDiagramStack item, IDesiredDiagram desiredDiagram) { return null; }
        public IMeasureInfo MeasureInfo(IDiagramStack item, ItemBoundsInfo info, IDesiredDiagram desiredDiagram) { return null; }
        public ItemsAdjustment ArrangeNestedItems(IDiagramStack item, ItemAdjustmentInfo info, IMeasuredDiagram measuredDiagram) { return new ItemsAdjustment(Enumerable.Empty<ItemAdjustmentInfo>()); }
        public RectArea GetMaxChildBounds(IDiagramStack item, IDiagramItem child, Side side, IMeasuredDiagram measuredDiagram) { return RectArea.Infinite; }
        public Size? GetMinResizingSize(IDiagramStack item, Sides sides, IMeasuredDiagram measuredDiagram) {
            // The stacked items lie one under another, each needing its own minimum: an item with a layout of its own what that layout holds, a fixed or plain item its size.
            var sizes = item.NestedItems.Select(x => isFixedItem(x) || x.Controller.GetLayoutTraits() == null ? NestedItemsBounds.SizeOf(x) : x.Controller.Layout.GetMinResizingSize(sides, measuredDiagram) ?? new Size()).ToList();
            return NestedItemsBounds.ForSides(sizes.Select(x => x.Width).DefaultIfEmpty(0).Max(), sizes.Sum(x => x.Height), sides);
        }
    }
    public class ContainerLayoutBehavior : ILayoutBehavior<IDiagramContainerBase> {
        public void UpdateLayout(IDiagramContainerBase item) { }
        public ItemBoundsInfo MeasureBounds(IDiagramContainerBase item, IDesiredDiagram desiredDiagram) { return null; }
        public IMeasureInfo MeasureInfo(IDiagramContainerBase item, ItemBoundsInfo info, IDesiredDiagram desiredDiagram) { return null; }
        public ItemsAdjustment ArrangeNestedItems(IDiagramContainerBase item, ItemAdjustmentInfo info, IMeasuredDiagram measuredDiagram) { return new ItemsAdjustment(Enumerable.Empty<ItemAdjustmentInfo>()); }
        public RectArea GetMaxChildBounds(IDiagramContainerBase item, IDiagramItem child, Side side, IMeasuredDiagram measuredDiagram) { return RectArea.Infinite; }
        public Size? GetMinResizingSize(IDiagramContainerBase item, Sides sides, IMeasuredDiagram measuredDiagram) { return NestedItemsBounds.MinSize(item, sides); }
    }
    public sealed class CombinedAdjustment : IAdjustment {
        readonly IAdjustment[] adjustments;
        public CombinedAdjustment(params IAdjustment[] adjustments) { this.adjustments = adjustments.Where(x => x != null).ToArray(); }
        public bool HasChanges { get { return adjustments.Any(x => x.HasChanges); } }
        public void Apply(ITransaction transaction) { foreach(var x in adjustments) if(x.HasChanges) x.Apply(transaction); }
        public IEnumerable<IDiagramItem> Items { get { return adjustments.SelectMany(x => x.Items).Distinct(); } }
    }
}
