/*
 * Mouse behaviors that start WPF drag-and-drop of binding data from chart designer controls.
 * DragDropBehaviorBase listens to mouse events on the attached element, including ones already
 * handled. It records where a left press started, clears that on release or leave, and passes each
 * move position to OnMouseMoveAction. The two subclasses call DoDragDrop with the element's
 * binding data once the pointer has moved far enough: one from field list cells that are not list
 * nodes, one from data member drop targets. During a drag, the base picks the cursor from the
 * current effect.
 */
using ReportExtensions = DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Reports.UserDesigner.FieldList.Native;
using DevExpress.Xpf.Reports.UserDesigner.FieldList;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Utils;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
    public class ChartDesignerFieldListDragDropBehavior: DragDropBehaviorBase {
        protected override void OnMouseMoveAction(Point mousePostion) {
            var cell = (LightweightCellEditor)AssociatedObject;
            var node = (FieldListNodeBase)cell.RowData.Row;
            // startPosition is cleared before the drag starts, so the same press cannot start a
            // second drag; DoDragDrop blocks until the drop ends.
            if(startPosition != null && !node.IsListNode() && MathHelper.IsDragGesture(mousePostion, (Point)startPosition, 0)) {
                startPosition = null;
                if(startButton == MouseButton.Left) {
                    // Nodes without binding data still drag an empty binding data object. The cell
                    // is stored under DragSource so a drop target can tell where the drag came
                    // from.
                    System.Windows.DataObject dataObject = new System.Windows.DataObject(node.BindingData ?? GetEmptyBindingData());
                    dataObject.SetData("DragSource", cell);
                    System.Windows.DragDrop.DoDragDrop(cell, dataObject, DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Link);
                }
            }
        }
    }
    public class DataMemberDropTargetControlBehavior: DragDropBehaviorBase {
        protected override void OnMouseMoveAction(Point mousePosition) {
            var dataMemberControl = (DataMemberDropTargetControlBase)AssociatedObject;
            if(startPosition != null && MathHelper.IsDragGesture(mousePosition, (Point)startPosition, 0)) {
                startPosition = null;
                if(startButton == MouseButton.Left) {
                    System.Windows.DataObject dataObject = new System.Windows.DataObject(dataMemberControl.GetBindingData() ?? GetEmptyBindingData());
                    dataObject.SetData("DragSource", dataMemberControl);
                    // Unlike the field list drag, this one does not allow Copy but does allow
                    // Scroll.
                    System.Windows.DragDrop.DoDragDrop(dataMemberControl, dataObject, DragDropEffects.Move | DragDropEffects.Link | DragDropEffects.Scroll);
                }
            }
        }
    }
    public abstract class DragDropBehaviorBase: Behavior<FrameworkElement> {
        static readonly Cursor applyCursor;
        static DragDropBehaviorBase() {
            // The cursor is loaded once and shared by all behaviors. It comes from an embedded
            // resource in the assembly that holds ChartDataBindingControl.
            applyCursor = new Cursor(AssemblyHelper.GetResourceStream(typeof(ChartDataBindingControl).Assembly, "Images/ChartDesigner/DataControl/Apply.cur", true));
        }
        protected override void OnAttached() {
            base.OnAttached();
            AssociatedObject.GiveFeedback += DragSource_GiveFeedback;
            // Registered with handledEventsToo, so the behavior still gets mouse events that the
            // cell or control has already marked handled.
            AssociatedObject.AddHandler(Mouse.MouseDownEvent, new MouseButtonEventHandler(OnMouseDown), true);
            AssociatedObject.AddHandler(Mouse.MouseUpEvent, new MouseButtonEventHandler(OnMouseUp), true);
            AssociatedObject.AddHandler(Mouse.MouseMoveEvent, new MouseEventHandler(OnMouseMove), true);
            AssociatedObject.AddHandler(Mouse.MouseLeaveEvent, new MouseEventHandler(OnMouseLeave), true);
        }
        protected override void OnDetaching() {
            AssociatedObject.GiveFeedback -= DragSource_GiveFeedback;
            // RemoveHandler compares delegates by target and method, so these new delegates remove
            // the ones added in OnAttached.
            AssociatedObject.RemoveHandler(Mouse.MouseDownEvent, new MouseButtonEventHandler(OnMouseDown));
            AssociatedObject.RemoveHandler(Mouse.MouseUpEvent, new MouseButtonEventHandler(OnMouseUp));
            AssociatedObject.RemoveHandler(Mouse.MouseMoveEvent, new MouseEventHandler(OnMouseMove));
            AssociatedObject.RemoveHandler(Mouse.MouseLeaveEvent, new MouseEventHandler(OnMouseLeave));
            base.OnDetaching();
        }
        void OnMouseMove(object sender, MouseEventArgs e) {
            OnMouseMoveAction(e.GetPosition(AssociatedObject));
        }
        protected static ReportExtensions.BindingData GetEmptyBindingData() {
            return new ReportExtensions.BindingData(null, string.Empty);
        }
        void DragSource_GiveFeedback(object sender, GiveFeedbackEventArgs e) {
            // Move shows the apply cursor and Link shows the no-entry cursor. Every other effect
            // value, including Move together with Copy, falls to the default cursors.
            switch(e.Effects) {
                case DragDropEffects.Move:
                    e.UseDefaultCursors = false;
                    Mouse.SetCursor(applyCursor);
                    break;
                case DragDropEffects.Link:
                    e.UseDefaultCursors = false;
                    Mouse.SetCursor(Cursors.No);
                    break;
                case DragDropEffects.Move | DragDropEffects.Copy:
                default:
                    e.UseDefaultCursors = true;
                    break;
            }
            // Marked handled so the cursor chosen above is not replaced by the default feedback.
            e.Handled = true;
        }
        void OnMouseUp(object sender, MouseButtonEventArgs e) {
            // Only a release of the button that started the press ends it, and that release is
            // marked handled.
            if(e.ChangedButton == startButton) {
                startPosition = null;
                e.Handled = true;
            }
        }
        void OnMouseLeave(object sender, MouseEventArgs e) {
            startPosition = null;
        }
        void OnMouseDown(object sender, MouseButtonEventArgs e) {
            // Only a left press is recorded, and only when no press is already pending. It is
            // marked handled, so later non-handledEventsToo handlers skip this press.
            if(e.ChangedButton == MouseButton.Left && startPosition == null) {
                e.Handled = true;
                startPosition = e.GetPosition(AssociatedObject);
                startButton = e.ChangedButton;
            }
        }
        /// <summary>
        /// Null means no press is pending; a subclass can start a drag only while this holds the
        /// press point.
        /// </summary>
        protected Point? startPosition;
        protected MouseButton startButton;
        protected abstract void OnMouseMoveAction(Point mousePosition);
    }
}
