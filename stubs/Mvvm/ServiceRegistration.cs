// Plain stand-in for the framework's MVVM service behaviour (DevExpress.Mvvm.UI), written from the library's calls: an
// attached service registers itself with the view model the element shows, so that the view model's GetService finds it;
// it follows the DataContext.
using System.Windows;

namespace DevExpress.Mvvm.UI {
    public abstract partial class ServiceBase {
        protected override void OnAttached() {
            base.OnAttached();
            AssociatedObject.DataContextChanged += OnDataContextChanged;
            Register(null, AssociatedObject.DataContext);
        }
        protected override void OnDetaching() {
            AssociatedObject.DataContextChanged -= OnDataContextChanged;
            Register(AssociatedObject.DataContext, null);
            base.OnDetaching();
        }
        void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e) { Register(e.OldValue, e.NewValue); }
        void Register(object oldViewModel, object newViewModel) {
            (oldViewModel as ISupportServices)?.ServiceContainer.UnregisterService(this);
            (newViewModel as ISupportServices)?.ServiceContainer.RegisterService(Name, this, YieldToParent);
        }
    }
}
