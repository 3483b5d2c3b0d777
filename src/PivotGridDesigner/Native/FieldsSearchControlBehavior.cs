/*
 * Attaches to a SearchControl and clears its search whenever the bound IsVisible value changes.
 * The static constructor registers IsVisible with a change callback, so each change, to true or to
 * false, sets the control's FilterCriteria and SearchText to null.
 */
using System.Windows;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Editors;
namespace DevExpress.Xpf.Reports.UserDesigner.PivotGridDesigner.Native {
    public class FieldsSearchControlBehavior : Behavior<SearchControl> {
        public static readonly DependencyProperty IsVisibleProperty;
        static FieldsSearchControlBehavior() {
            DependencyPropertyRegistrator<FieldsSearchControlBehavior>.New()
                .Register<bool>(d => d.IsVisible, out IsVisibleProperty, false,
                    (d) => { d.OnIsVisibleChanged(); });
        }
        public bool IsVisible {
            get { return (bool)GetValue(IsVisibleProperty); }
            set { SetValue(IsVisibleProperty, value); }
        }
        private void OnIsVisibleChanged() {
            // Do is used so that a change arriving while no control is attached does not touch a
            // null AssociatedObject.
            AssociatedObject.Do(x => { x.FilterCriteria = null; });
            AssociatedObject.Do(x => { x.SearchText = null; });
        }
    }
}
