// Plain stand-in for the framework's diagram types (DevExpress.Diagram.Core.Native), written from the library's calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using DevExpress.Utils;

namespace DevExpress.Diagram.Core.Native {
    public interface IItemFinder<out T> { T FindItem(); }
    public sealed class DiagramItemFinderPath : IEquatable<DiagramItemFinderPath> {
        readonly int[] indices;
        DiagramItemFinderPath(int[] indices) { this.indices = indices; }
        public static DiagramItemFinderPath Create(IDiagramItem item, Func<IDiagramItem, int?> getRootIndex) {
            var path = new List<int>();
            for(var current = item; current != null; current = current.Owner) {
                int? rootIndex = getRootIndex(current);
                if(rootIndex != null) { path.Add(rootIndex.Value); break; }
                if(current.Owner == null) break;
                path.Add(current.Owner.NestedItems.IndexOf(current));
            }
            path.Reverse();
            return new DiagramItemFinderPath(path.ToArray());
        }
        public bool Equals(DiagramItemFinderPath other) { return other != null && indices.SequenceEqual(other.indices); }
        public override bool Equals(object obj) { return Equals(obj as DiagramItemFinderPath); }
        public override int GetHashCode() { return indices.Aggregate(17, (h, i) => h * 31 + i); }
    }
    public class DiagramItemFinder : IItemFinder<IDiagramItem> {
        readonly IDiagramItem root;
        readonly int[] path;
        public DiagramItemFinder(IDiagramItem item) {
            var indices = new List<int>();
            var current = item;
            while(current.Owner != null) { indices.Add(current.Owner.NestedItems.IndexOf(current)); current = current.Owner; }
            indices.Reverse();
            root = current;
            path = indices.ToArray();
        }
        public IDiagramItem FindItem() {
            var item = root;
            foreach(var index in path) item = item.NestedItems[index];
            return item;
        }
    }
    public sealed class CompositeFinder<TOwner, T> : IItemFinder<T> {
        readonly IItemFinder<TOwner> ownerFinder;
        readonly Func<TOwner, T> getItem;
        public CompositeFinder(IItemFinder<TOwner> ownerFinder, Func<TOwner, T> getItem) { this.ownerFinder = ownerFinder; this.getItem = getItem; }
        public T FindItem() { return getItem(ownerFinder.FindItem()); }
    }
    public sealed class FakeFinder<T> : IItemFinder<T> {
        readonly T item;
        public FakeFinder(T item) { this.item = item; }
        public T FindItem() { return item; }
    }
    public interface IRaisePropertyChangedMultiModel : IMultiModel { void RaisePropertyChanged(string propertyName); }
    public interface IAddRemoveActions {
        void RemoveItem<T>(ITransaction transaction, IItemFinder<IList<T>> owner, int index);
        void InsertItem<T>(ITransaction transaction, IItemFinder<IList<T>> owner, T item, int index);
    }
    public interface IMultipleItemsActions {
        void ExecuteTransactionAction(ITransaction rootTransaction, Action<ITransaction> transactionAction);
        void SetPropertyValues<TRoot, T>(ITransaction rootTransaction, IEnumerable<TRoot> items, PropertyDescriptor property, IEnumerable<object> values, Func<TRoot, IItemFinder<TRoot>> getRootFinder, Func<TRoot, T> getComponent);
        void ResetPropertyValues<TRoot, T>(ITransaction rootTransaction, IEnumerable<TRoot> components, PropertyDescriptor property, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent);
    }
    public class FontTraits {
        public FontTraits(IDiagramItem item) { Item = item; }
        public IDiagramItem Item { get; private set; }
        public double FontSize { get; set; }
        public bool IsFontBold { get; set; }
        public bool IsFontItalic { get; set; }
        public bool IsFontUnderline { get; set; }
        public bool IsFontStrikethrough { get; set; }
    }
    public interface IDiagramStack : IDiagramItem { }
    public interface IDiagramList : IDiagramItem { }
    public interface IInputElement { bool IsPrimaryButton(MouseButtonKind button); }
    public static class DefaultInputElement {
        public static bool IsPrimaryButton(MouseButtonKind button) { return button == MouseButtonKind.Left; }
    }
    public enum ItemInputElementKind { Default, LayoutController, Margin }
    public enum MouseButtonKind { Left, Right, Middle }
    public interface ILayersHost { IDiagramControl Diagram { get; } }
    public struct Option<T> {
        public static readonly Option<T> Empty = new Option<T>();
        readonly T value; readonly bool hasValue;
        public Option(T value) { this.value = value; hasValue = true; }
        public bool HasValue { get { return hasValue; } }
        public T Value { get { if(!hasValue) throw new InvalidOperationException(); return value; } }
    }
    public static class OptionExtensions {
        public static Option<T> AsOption<T>(this T value) { return new Option<T>(value); }
    }
    public struct Rect_Angle {
        public Rect_Angle(Rect rect, double angle = 0) : this() { Rect = rect; Angle = angle; }
        public Rect Rect { get; private set; }
        public double Angle { get; private set; }
    }
    [Flags] public enum Orientations { None = 0, Horizontal = 1, Vertical = 2 }
    public struct RectArea {
        public static readonly RectArea Infinite = new RectArea(new Rect(double.NegativeInfinity, double.NegativeInfinity, double.PositiveInfinity, double.PositiveInfinity));
        public RectArea(Rect rect) : this() { Rect = rect; }
        public Rect Rect { get; private set; }
    }
    public enum OrientationKind { Horizontal, Vertical }
    public struct ThicknessInfo {
        public ThicknessInfo(double left, double top, double right, double bottom) : this() { Left = left; Top = top; Right = right; Bottom = bottom; }
        public double Left { get; private set; }
        public double Top { get; private set; }
        public double Right { get; private set; }
        public double Bottom { get; private set; }
    }
    public static class FontHelper {
        public static bool FontWeightToIsBold(FontWeight weight) { return weight.ToOpenTypeWeight() >= FontWeights.Bold.ToOpenTypeWeight(); }
        public static FontWeight IsBoldToFontWeight(bool isBold) { return isBold ? FontWeights.Bold : FontWeights.Normal; }
        public static bool FontStyleToIsItalic(FontStyle style) { return style == FontStyles.Italic || style == FontStyles.Oblique; }
        public static FontStyle IsItalicToFontStyle(bool isItalic) { return isItalic ? FontStyles.Italic : FontStyles.Normal; }
        public static bool TextDecorationsToIsUnderline(TextDecorationCollection decorations) { return Has(decorations, TextDecorationLocation.Underline); }
        public static bool TextDecorationsToIsStrikethrough(TextDecorationCollection decorations) { return Has(decorations, TextDecorationLocation.Strikethrough); }
        public static TextDecorationCollection IsUnderlineToTextDecorations(bool value, TextDecorationCollection decorations) { return With(decorations, TextDecorations.Underline, TextDecorationLocation.Underline, value); }
        public static TextDecorationCollection IsStrikethroughToTextDecorations(bool value, TextDecorationCollection decorations) { return With(decorations, TextDecorations.Strikethrough, TextDecorationLocation.Strikethrough, value); }
        static bool Has(TextDecorationCollection decorations, TextDecorationLocation location) { return decorations != null && decorations.Any(x => x.Location == location); }
        static TextDecorationCollection With(TextDecorationCollection decorations, TextDecorationCollection decoration, TextDecorationLocation location, bool value) {
            var result = new TextDecorationCollection((decorations ?? new TextDecorationCollection()).Where(x => x.Location != location));
            if(value) foreach(var x in decoration) result.Add(x);
            return result;
        }
    }
    public class CustomActionAttribute : Attribute {
        public CustomActionAttribute(Type actionType) { ActionType = actionType; }
        public Type ActionType { get; private set; }
        ICustomAction CreateAction() { return (ICustomAction)Activator.CreateInstance(ActionType, true); }
        public void SetPropertyValues<TRoot, T>(IDiagramControl diagram, ITransaction rootTransaction, bool allowMerge, IEnumerable<TRoot> components, PropertyDescriptor property, IEnumerable<object> values, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
            CreateAction().SetPropertyValues(diagram, rootTransaction, allowMerge, components, property, values, getFinder, getComponent);
        }
        public void ResetPropertyValues<TRoot, T>(IDiagramControl diagram, ITransaction rootTransaction, bool allowMerge, IEnumerable<TRoot> components, PropertyDescriptor property, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
            CreateAction().ResetPropertyValues(diagram, rootTransaction, allowMerge, components, property, getFinder, getComponent);
        }
    }
    public static class MathHelper {
        public static bool IsDragGesture(Point position, Point startPosition, double minDragDistance) { return Math.Abs(position.X - startPosition.X) > minDragDistance || Math.Abs(position.Y - startPosition.Y) > minDragDistance; }
        public static double GetAngle(Point point, Point center) { return Math.Atan2(point.Y - center.Y, point.X - center.X) * 180 / Math.PI; }
        public static Rect GetContainingRect(IEnumerable<Rect> rects) { var result = Rect.Empty; foreach(var rect in rects) result.Union(rect); return result; }
        public static Vector GetCenterRectOffset(Rect rect, Size size) { return new Vector((size.Width - rect.Width) / 2 - rect.X, (size.Height - rect.Height) / 2 - rect.Y); }
    }
    public static class ValueExtensions {
        public static Func<T> StoreValue<T>(this T value) { return () => value; }
    }
    public static class RectExtensions {
        public static Rect SetLeft(this Rect rect, double left) { return new Rect(new Point(left, rect.Top), new Point(Math.Max(left, rect.Right), rect.Bottom)); }
        public static Rect SetRight(this Rect rect, double right) { return new Rect(new Point(rect.Left, rect.Top), new Point(Math.Max(rect.Left, right), rect.Bottom)); }
        public static Rect SetSize(this OrientationKind orientation, Rect rect, double size) { return orientation == OrientationKind.Horizontal ? new Rect(rect.X, rect.Y, size, rect.Height) : new Rect(rect.X, rect.Y, rect.Width, size); }
        public static Rect SetLocation(this OrientationKind orientation, Rect rect, double location) { return orientation == OrientationKind.Horizontal ? new Rect(location, rect.Y, rect.Width, rect.Height) : new Rect(rect.X, location, rect.Width, rect.Height); }
        public static Rect InflateRect(this Rect rect, Thickness thickness) { return new Rect(rect.X - thickness.Left, rect.Y - thickness.Top, Math.Max(0, rect.Width + thickness.Left + thickness.Right), Math.Max(0, rect.Height + thickness.Top + thickness.Bottom)); }
        public static Rect InflateRect(this Rect rect, Point topLeft, Point bottomRight) { return new Rect(new Point(rect.Left + topLeft.X, rect.Top + topLeft.Y), new Point(rect.Right + bottomRight.X, rect.Bottom + bottomRight.Y)); }
        public static Thickness Invert(this Thickness thickness) { return new Thickness(-thickness.Left, -thickness.Top, -thickness.Right, -thickness.Bottom); }
        public static Rect OffsetRect(this Rect rect, Vector offset) { rect.Offset(offset); return rect; }
        public static Rect OffsetRect(this Rect rect, Point offset) { rect.Offset(offset.X, offset.Y); return rect; }
        public static Rect Round(this Rect rect) { return new Rect(Math.Round(rect.X), Math.Round(rect.Y), Math.Round(rect.Width), Math.Round(rect.Height)); }
        public static Rect RemoveBias(this Rect rect, Rect rounded) { return rounded; }
    }
    public static class PointExtensions {
        public static Point OffsetPoint(this Point point, Point offset) { return new Point(point.X + offset.X, point.Y + offset.Y); }
        public static Point InvertPoint(this Point point) { return new Point(-point.X, -point.Y); }
    }

}
