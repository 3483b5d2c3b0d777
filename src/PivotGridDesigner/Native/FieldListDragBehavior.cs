// The Fields page's data source field list: a field dragged from it carries its name to the grid's field list, whose
// Drop adds a field of that name (FieldsPageViewModel.AddField).
using System.Windows;
using System.Windows.Input;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.PivotGridDesigner.Native {
    public class FieldListDragBehavior : DragDropBehaviorBase {
        protected override void OnMouseMoveAction(Point mousePosition) {
            if(startPosition == null || !MathHelper.IsDragGesture(mousePosition, (Point)startPosition, 0)) return;
            var item = LayoutHelper.FindParentObject<ListBoxEditItem>(AssociatedObject.InputHitTest((Point)startPosition) as DependencyObject);
            startPosition = null;
            if(startButton == MouseButton.Left && item != null)
                DragDrop.DoDragDrop(item, new DataObject(typeof(string), item.Content), DragDropEffects.Copy);
        }
    }
}
