// Plain stand-in for the framework's diagram input handling (DevExpress.Diagram.Core.Native), written from the library's calls.
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Diagram.Core.InteractiveLayout;

namespace DevExpress.Diagram.Core.Native {
    public interface IMouseArgs {
        Point Position { get; }
        ModifierKeys Modifiers { get; }
    }
    public interface IMouseButtonArgs : IMouseArgs {
        MouseButtonKind ChangedButton { get; }
    }
    public class DiagramCursors {
        public Cursor Default { get { return Cursors.Arrow; } }
        public Cursor HandDragPreview { get { return Cursors.Hand; } }
    }
    public class DiagramCursor {
        public DiagramCursor(Point position, Action<IDiagramControl> hitInfo, Func<DiagramCursors, Cursor> getCursor) { Position = position; HitInfo = hitInfo; GetCursor = getCursor; }
        public Point Position { get; private set; }
        public Action<IDiagramControl> HitInfo { get; private set; }
        public Func<DiagramCursors, Cursor> GetCursor { get; private set; }
    }
    public sealed class Either<TLeft, TRight> {
        readonly TLeft left; readonly TRight right; readonly bool isLeft;
        Either(TLeft left, TRight right, bool isLeft) { this.left = left; this.right = right; this.isLeft = isLeft; }
        public static Either<TLeft, TRight> Left(TLeft value) { return new Either<TLeft, TRight>(value, default(TRight), true); }
        public static Either<TLeft, TRight> Right(TRight value) { return new Either<TLeft, TRight>(default(TLeft), value, false); }
        public TResult Match<TResult>(Func<TLeft, TResult> left, Func<TRight, TResult> right) { return isLeft ? left(this.left) : right(this.right); }
        public void IgnoreLeft(Action<TRight> right) { if(!isLeft) right(this.right); }
        public TRight ToRight() { return isLeft ? default(TRight) : right; }
    }
    public sealed class InputResult {
        public InputResult(InputState state, bool handled, Action afterAction = null) { State = state; Handled = handled; AfterAction = afterAction; }
        public InputState State { get; private set; }
        public bool Handled { get; private set; }
        public Action AfterAction { get; private set; }
    }
    public abstract class InputState {
        public InputResult AsHandled(Action afterAction = null) { return new InputResult(this, true, afterAction); }
        public InputResult AsNotHandled() { return new InputResult(this, false); }
        protected virtual InputResult MouseMove(IMouseArgs mouseArgs) { return AsNotHandled(); }
        protected virtual InputState MouseDown(IMouseButtonArgs mouseArgs) { return this; }
        protected virtual InputState MouseUp(IMouseButtonArgs mouseArgs) { return this; }
        internal InputResult OnMouseMove(IMouseArgs mouseArgs) { return MouseMove(mouseArgs); }
        internal InputState OnMouseUp(IMouseButtonArgs mouseArgs) { return MouseUp(mouseArgs); }
    }
    public class DefaultInputState : InputState {
        public DefaultInputState(IDiagramControl diagram) { Diagram = diagram; }
        public IDiagramControl Diagram { get; private set; }
    }
    public abstract class MouseActiveInputState : InputState {
        protected readonly IDiagramControl diagram;
        protected readonly DiagramCursor cursor;
        protected readonly MouseButtonKind button;
        protected MouseActiveInputState(IDiagramControl diagram, DiagramCursor cursor, MouseButtonKind button) { this.diagram = diagram; this.cursor = cursor; this.button = button; }
        protected InputState Escape(IMouseArgs mouseArgs) { return new DefaultInputState(diagram); }
        protected override InputResult MouseMove(IMouseArgs mouseArgs) { return AsHandled(); }
        protected override InputState MouseUp(IMouseButtonArgs mouseArgs) { return mouseArgs.ChangedButton == button ? Escape(mouseArgs) : this; }
    }
    public class DiagramItemInputElement : IInputElement {
        readonly Func<IDiagramItem> getItem;
        public DiagramItemInputElement(Func<IDiagramItem> getItem, ItemInputElementKind kind) { this.getItem = getItem; Kind = kind; }
        public ItemInputElementKind Kind { get; private set; }
        protected IDiagramItem Item { get { return getItem(); } }
        internal virtual IDiagramItem GetActualItem(Point diagramPoint) { return Item; }
        public virtual bool IsPrimaryButton(MouseButtonKind button) { return DefaultInputElement.IsPrimaryButton(button); }
        internal InputState CreatePressedState(IDiagramControl diagram, IMouseButtonArgs mouseArgs) { return CreatePointerToolMousePressedState(diagram, mouseArgs); }
        // A press selects on release, or starts moving the selection once the mouse is dragged.
        protected virtual InputState CreatePointerToolMousePressedState(IDiagramControl diagram, IMouseButtonArgs mouseArgs) {
            return new PressedState(diagram, new DiagramCursor(mouseArgs.Position, GetHitInfo(mouseArgs.Position), GetPointerToolCursor(diagram, mouseArgs.Position, mouseArgs)), mouseArgs, GetMouseUpHandler(mouseArgs), StartPointerDrag);
        }
        protected Action<IDiagramControl> GetHitInfo(Point position) { return _ => { }; }
        protected Func<DiagramCursors, Cursor> GetPointerToolCursor(IDiagramControl diagram, Point position, IMouseArgs mouseArgs) { return x => x.Default; }
        // Ctrl toggles the item in the selection, Shift adds it, a plain click selects it alone.
        protected internal Action<IDiagramControl, IMouseButtonArgs> GetMouseUpHandler(IMouseButtonArgs mouseArgs) {
            var item = GetActualItem(mouseArgs.Position);
            var mode = (mouseArgs.Modifiers & ModifierKeys.Control) != 0 ? ModifySelectionMode.InvertSelection : (mouseArgs.Modifiers & ModifierKeys.Shift) != 0 ? ModifySelectionMode.AddToSelection : ModifySelectionMode.ReplaceSelection;
            return (diagram, args) => diagram.SelectItems(new[] { item }, mode);
        }
        // Dragging an item moves the selection, the item selected first if it was not.
        protected internal Either<Action, InputState> StartPointerDrag(IDiagramControl diagram, IMouseArgs mouseArgs, Point startPosition, MouseButtonKind button) {
            var item = GetActualItem(startPosition);
            if(!diagram.SelectedItems.Contains(item)) diagram.SelectItems(new[] { item }, ModifySelectionMode.ReplaceSelection);
            var items = diagram.SelectedItems.GetParentsOnly().Where(x => x.Owner != null && ((DevExpress.Xpf.Diagram.DiagramItem)x).CanMove).ToArray();
            if(items.Length == 0) return Either<Action, InputState>.Left(() => { });
            return Either<Action, InputState>.Right(new SelectionDragState(diagram, button, startPosition, items, Sides.All));
        }
        sealed class PressedState : MouseActiveInputState {
            readonly Point startPosition;
            readonly Action<IDiagramControl, IMouseButtonArgs> mouseUpHandler;
            readonly Func<IDiagramControl, IMouseArgs, Point, MouseButtonKind, Either<Action, InputState>> startPointerDrag;
            public PressedState(IDiagramControl diagram, DiagramCursor cursor, IMouseButtonArgs mouseArgs, Action<IDiagramControl, IMouseButtonArgs> mouseUpHandler, Func<IDiagramControl, IMouseArgs, Point, MouseButtonKind, Either<Action, InputState>> startPointerDrag)
                : base(diagram, cursor, mouseArgs.ChangedButton) { startPosition = mouseArgs.Position; this.mouseUpHandler = mouseUpHandler; this.startPointerDrag = startPointerDrag; }
            protected override InputResult MouseMove(IMouseArgs mouseArgs) {
                if(MathHelper.IsDragGesture(mouseArgs.Position, startPosition, ((DevExpress.Xpf.Diagram.DiagramControl)diagram).MinDragDistance))
                    return startPointerDrag(diagram, mouseArgs, startPosition, button).Match(x => Escape(mouseArgs).AsHandled(x), x => x.AsHandled());
                return base.MouseMove(mouseArgs);
            }
            protected override InputState MouseUp(IMouseButtonArgs mouseArgs) {
                if(mouseArgs.ChangedButton != button) return this;
                mouseUpHandler(diagram, mouseArgs);
                return Escape(mouseArgs);
            }
        }
    }
    // Drags the selection: with all sides it moves the items (into the container under the drop point when
    // one of the same kind is there), with some sides (a selection handle) it resizes them; the selection
    // frame shows the change until the release applies it as one undoable step.
    sealed class SelectionDragState : MouseActiveInputState {
        readonly Point startPosition;
        readonly IDiagramItem[] items;
        readonly Sides sides;
        public SelectionDragState(IDiagramControl diagram, MouseButtonKind button, Point startPosition, IDiagramItem[] items, Sides sides)
            : base(diagram, new DiagramCursor(startPosition, _ => { }, x => x.Default), button) { this.startPosition = startPosition; this.items = items; this.sides = sides; }
        DevExpress.Xpf.Diagram.DiagramControl Control { get { return (DevExpress.Xpf.Diagram.DiagramControl)diagram; } }
        protected override InputResult MouseMove(IMouseArgs mouseArgs) {
            Control.PreviewSelectionChange(mouseArgs.Position - startPosition, sides);
            return AsHandled();
        }
        protected override InputState MouseUp(IMouseButtonArgs mouseArgs) {
            if(mouseArgs.ChangedButton != button) return this;
            var offset = mouseArgs.Position - startPosition;
            Control.PreviewSelectionChange(new Vector(), Sides.None);
            if(offset.X == 0 && offset.Y == 0) return Escape(mouseArgs);
            var target = sides == Sides.All ? Control.FindItemAt(mouseArgs.Position, items) : null;
            var moves = items.Select(x => {
                var owner = target != null && target.GetType() == x.Owner.GetType() ? target : x.Owner;
                var bounds = ResizeRect(x.ActualDiagramBounds(), sides, offset);
                return sides == Sides.All ? ItemMoveInfo.Move(x, owner, new Rect_Angle(bounds, x.Angle)) : ItemMoveInfo.Resize(x, owner, new Rect_Angle(bounds, x.Angle));
            }).ToArray();
            SelectionActions.ExecuteWithSelectionRestore(diagram, transaction => MoveHelper.DoMoveItems(diagram, transaction, moves), RestoreSelectionInfo.RestoreSpecificItems(items));
            return Escape(mouseArgs);
        }
        internal static Rect ResizeRect(Rect rect, Sides sides, Vector offset) {
            double left = rect.Left, top = rect.Top, right = rect.Right, bottom = rect.Bottom;
            if((sides & Sides.Left) != 0) left = Math.Min(left + offset.X, right - 1);
            if((sides & Sides.Right) != 0) right = Math.Max(right + offset.X, left + 1);
            if((sides & Sides.Top) != 0) top = Math.Min(top + offset.Y, bottom - 1);
            if((sides & Sides.Bottom) != 0) bottom = Math.Max(bottom + offset.Y, top + 1);
            return sides == Sides.All ? Rect.Offset(rect, offset) : new Rect(new Point(left, top), new Point(right, bottom));
        }
    }
    // With an item tool active, a click creates the tool's item at that point in its own size, a drag in the
    // dragged rectangle, inside the container pressed; then the pointer is the tool again.
    sealed class ItemToolState : MouseActiveInputState {
        readonly ItemTool tool;
        readonly Point startPosition;
        readonly IDiagramItem target;
        public ItemToolState(IDiagramControl diagram, ItemTool tool, IMouseButtonArgs mouseArgs, IDiagramItem target)
            : base(diagram, new DiagramCursor(mouseArgs.Position, _ => { }, x => x.Default), mouseArgs.ChangedButton) { this.tool = tool; startPosition = mouseArgs.Position; this.target = target; }
        protected override InputState MouseUp(IMouseButtonArgs mouseArgs) {
            if(mouseArgs.ChangedButton != button) return this;
            var control = (DevExpress.Xpf.Diagram.DiagramControl)diagram;
            control.ActiveTool = null;
            var item = tool.CreateItem(diagram, ItemUsage.New);
            if(item == null) return Escape(mouseArgs);
            var rect = MathHelper.IsDragGesture(mouseArgs.Position, startPosition, control.MinDragDistance) ? new Rect(startPosition, mouseArgs.Position) : new Rect(startPosition, item.Size);
            diagram.Controller.DoCoercedInsertTargetAction(target, new[] { item }, owner => diagram.DrawItem(item, owner, rect));
            return Escape(mouseArgs);
        }
    }
}
