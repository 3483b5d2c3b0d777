// Plain stand-in for the framework's diagram input handling (DevExpress.Diagram.Core.Native), written from the library's calls.
using System;
using System.Windows;
using System.Windows.Input;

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
        protected virtual InputState CreatePointerToolMousePressedState(IDiagramControl diagram, IMouseButtonArgs mouseArgs) {
            return new PressedState(diagram, new DiagramCursor(mouseArgs.Position, GetHitInfo(mouseArgs.Position), GetPointerToolCursor(diagram, mouseArgs.Position, mouseArgs)), mouseArgs.ChangedButton);
        }
        protected Action<IDiagramControl> GetHitInfo(Point position) { return _ => { }; }
        protected Func<DiagramCursors, Cursor> GetPointerToolCursor(IDiagramControl diagram, Point position, IMouseArgs mouseArgs) { return x => x.Default; }
        protected internal Action<IDiagramControl, IMouseButtonArgs> GetMouseUpHandler(IMouseButtonArgs mouseArgs) { var item = Item; return (diagram, args) => diagram.SelectItems(new[] { item }, ModifySelectionMode.ReplaceSelection); }
        protected internal Either<Action, InputState> StartPointerDrag(IDiagramControl diagram, IMouseArgs mouseArgs, Point startPosition, MouseButtonKind button) { return Either<Action, InputState>.Right(new DefaultInputState(diagram)); }
        sealed class PressedState : MouseActiveInputState {
            public PressedState(IDiagramControl diagram, DiagramCursor cursor, MouseButtonKind button) : base(diagram, cursor, button) { }
        }
    }
}
