/*
 * Behavior for a PropertyGridControl that subscribes to the grid's SelectionChanged event when
 * attached. The handler body is empty, so a selection change runs no code here.
 */
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.PropertyGrid;
using System.Windows;
using DevExpress.Xpf.Diagram;
using DevExpress.Diagram.Core;
using DevExpress.Xpf.Printing;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
    public class TestBehavior : Behavior<PropertyGridControl> {
        protected override void OnAttached() {
            base.OnAttached();
            AssociatedObject.SelectionChanged += new RoutedEventHandler(AssociatedObject_SelectionChanged);
        }

        void AssociatedObject_SelectionChanged(object sender, RoutedEventArgs e) {
        }
    }

}
