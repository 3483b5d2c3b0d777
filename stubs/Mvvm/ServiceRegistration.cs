// Plain stand-in for the framework's MVVM service behaviour (DevExpress.Mvvm.UI), written from the library's calls: an
// attached service sits in its element's services (so its bindings read the element's DataContext) and registers itself
// with the view model the element shows, so that the view model's GetService finds it; both follow the DataContext.
using System.Windows;

namespace DevExpress.Mvvm.UI {
    public abstract partial class ServiceBase {
        static readonly DependencyProperty ServicesProperty = DependencyProperty.RegisterAttached("Services", typeof(FreezableCollection<ServiceBase>), typeof(ServiceBase), new PropertyMetadata(null));
        protected override void OnAttached() {
            base.OnAttached();
            var services = (FreezableCollection<ServiceBase>)AssociatedObject.GetValue(ServicesProperty);
            if(services == null)
                AssociatedObject.SetValue(ServicesProperty, services = new FreezableCollection<ServiceBase>());
            services.Add(this);
            AssociatedObject.DataContextChanged += OnDataContextChanged;
            Register(null, AssociatedObject.DataContext);
        }
        protected override void OnDetaching() {
            AssociatedObject.DataContextChanged -= OnDataContextChanged;
            Register(AssociatedObject.DataContext, null);
            ((FreezableCollection<ServiceBase>)AssociatedObject.GetValue(ServicesProperty)).Remove(this);
            base.OnDetaching();
        }
        void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e) { Register(e.OldValue, e.NewValue); }
        void Register(object oldViewModel, object newViewModel) {
            (oldViewModel as ISupportServices)?.ServiceContainer.UnregisterService(this);
            (newViewModel as ISupportServices)?.ServiceContainer.RegisterService(Name, this, YieldToParent);
        }
    }
}
