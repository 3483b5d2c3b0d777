// Plain stand-in for the framework's dependency property helpers (DevExpress.Mvvm.UI.Native), written from the library's calls.
using System;
using System.Linq.Expressions;
using System.Windows;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Interactivity;

namespace DevExpress.Mvvm.UI.Native {
    public class DependencyPropertyRegistrator<T> where T : class {
        public static DependencyPropertyRegistrator<T> New() { return new DependencyPropertyRegistrator<T>(); }
        static string Name(LambdaExpression e) {
            System.Linq.Expressions.Expression body = e.Body is UnaryExpression ? ((UnaryExpression)e.Body).Operand : e.Body;
            var call = body as MethodCallExpression;
            if(call != null) return call.Method.Name.StartsWith("Get") ? call.Method.Name.Substring(3) : call.Method.Name;
            return ((MemberExpression)body).Member.Name;
        }
        static FrameworkPropertyMetadata Metadata<TOwner, TProp>(TProp defaultValue, FrameworkPropertyMetadataOptions? options, Action<TOwner, DependencyPropertyChangedEventArgs> changed) {
            PropertyChangedCallback callback = changed == null ? (PropertyChangedCallback)null : (d, e) => changed((TOwner)(object)d, e);
            return new FrameworkPropertyMetadata(defaultValue, options ?? FrameworkPropertyMetadataOptions.None, callback);
        }
        static Action<TOwner, DependencyPropertyChangedEventArgs> Wrap<TOwner>(Action<TOwner> changed) { return changed == null ? null : (Action<TOwner, DependencyPropertyChangedEventArgs>)((d, e) => changed(d)); }
        static Action<TOwner, DependencyPropertyChangedEventArgs> Wrap<TOwner, TProp>(Action<TOwner, TProp, TProp> changed) { return changed == null ? null : (Action<TOwner, DependencyPropertyChangedEventArgs>)((d, e) => changed(d, (TProp)e.OldValue, (TProp)e.NewValue)); }

        public DependencyPropertyRegistrator<T> Register<TProp>(Expression<Func<T, TProp>> property, out DependencyProperty propertyField, TProp defaultValue = default(TProp), FrameworkPropertyMetadataOptions? options = null) { return Register(property, out propertyField, defaultValue, (Action<T, DependencyPropertyChangedEventArgs>)null, options); }
        public DependencyPropertyRegistrator<T> Register<TProp>(Expression<Func<T, TProp>> property, out DependencyProperty propertyField, TProp defaultValue, Action<T> changedCallback, FrameworkPropertyMetadataOptions? options = null) { return Register(property, out propertyField, defaultValue, Wrap(changedCallback), options); }
        public DependencyPropertyRegistrator<T> Register<TProp>(Expression<Func<T, TProp>> property, out DependencyProperty propertyField, TProp defaultValue, Action<T, TProp, TProp> changedCallback, FrameworkPropertyMetadataOptions? options = null) { return Register(property, out propertyField, defaultValue, Wrap(changedCallback), options); }
        public DependencyPropertyRegistrator<T> Register<TProp>(Expression<Func<T, TProp>> property, out DependencyProperty propertyField, TProp defaultValue, Action<T, DependencyPropertyChangedEventArgs> changedCallback, FrameworkPropertyMetadataOptions? options = null) {
            propertyField = DependencyProperty.Register(Name(property), typeof(TProp), typeof(T), Metadata(defaultValue, options, changedCallback)); return this;
        }
        public DependencyPropertyRegistrator<T> RegisterReadOnly<TProp>(Expression<Func<T, TProp>> property, out DependencyPropertyKey propertyFieldKey, out DependencyProperty propertyField, TProp defaultValue = default(TProp), FrameworkPropertyMetadataOptions? options = null) { return RegisterReadOnly(property, out propertyFieldKey, out propertyField, defaultValue, (Action<T, DependencyPropertyChangedEventArgs>)null, options); }
        public DependencyPropertyRegistrator<T> RegisterReadOnly<TProp>(Expression<Func<T, TProp>> property, out DependencyPropertyKey propertyFieldKey, out DependencyProperty propertyField, TProp defaultValue, Action<T> changedCallback, FrameworkPropertyMetadataOptions? options = null) { return RegisterReadOnly(property, out propertyFieldKey, out propertyField, defaultValue, Wrap(changedCallback), options); }
        public DependencyPropertyRegistrator<T> RegisterReadOnly<TProp>(Expression<Func<T, TProp>> property, out DependencyPropertyKey propertyFieldKey, out DependencyProperty propertyField, TProp defaultValue, Action<T, TProp, TProp> changedCallback, FrameworkPropertyMetadataOptions? options = null) { return RegisterReadOnly(property, out propertyFieldKey, out propertyField, defaultValue, Wrap(changedCallback), options); }
        public DependencyPropertyRegistrator<T> RegisterReadOnly<TProp>(Expression<Func<T, TProp>> property, out DependencyPropertyKey propertyFieldKey, out DependencyProperty propertyField, TProp defaultValue, Action<T, DependencyPropertyChangedEventArgs> changedCallback, FrameworkPropertyMetadataOptions? options = null) {
            propertyFieldKey = DependencyProperty.RegisterReadOnly(Name(property), typeof(TProp), typeof(T), Metadata(defaultValue, options, changedCallback)); propertyField = propertyFieldKey.DependencyProperty; return this;
        }
        public DependencyPropertyRegistrator<T> RegisterAttached<TProp>(Expression<Func<DependencyObject, TProp>> getMethod, out DependencyProperty propertyField, TProp defaultValue = default(TProp), FrameworkPropertyMetadataOptions? options = null) { return RegisterAttached<DependencyObject, TProp>(getMethod, out propertyField, defaultValue, null, options); }
        public DependencyPropertyRegistrator<T> RegisterAttached<TProp>(Expression<Func<DependencyObject, TProp>> getMethod, out DependencyProperty propertyField, TProp defaultValue, Action<DependencyObject, DependencyPropertyChangedEventArgs> changedCallback, FrameworkPropertyMetadataOptions? options = null) { return RegisterAttached<DependencyObject, TProp>(getMethod, out propertyField, defaultValue, changedCallback, options); }
        public DependencyPropertyRegistrator<T> RegisterAttached<TTarget, TProp>(Expression<Func<TTarget, TProp>> getMethod, out DependencyProperty propertyField, TProp defaultValue = default(TProp), FrameworkPropertyMetadataOptions? options = null) where TTarget : DependencyObject { return RegisterAttached(getMethod, out propertyField, defaultValue, null, options); }
        public DependencyPropertyRegistrator<T> RegisterAttached<TTarget, TProp>(Expression<Func<TTarget, TProp>> getMethod, out DependencyProperty propertyField, TProp defaultValue, Action<TTarget, DependencyPropertyChangedEventArgs> changedCallback, FrameworkPropertyMetadataOptions? options = null) where TTarget : DependencyObject {
            propertyField = DependencyProperty.RegisterAttached(Name(getMethod), typeof(TProp), typeof(T), Metadata(defaultValue, options, changedCallback)); return this;
        }
        public DependencyPropertyRegistrator<T> RegisterAttachedReadOnly<TTarget, TProp>(Expression<Func<TTarget, TProp>> getMethod, out DependencyPropertyKey propertyFieldKey, out DependencyProperty propertyField, FrameworkPropertyMetadataOptions options) where TTarget : DependencyObject { return RegisterAttachedReadOnly(getMethod, out propertyFieldKey, out propertyField, default(TProp), options); }
        public DependencyPropertyRegistrator<T> RegisterAttachedReadOnly<TTarget, TProp>(Expression<Func<TTarget, TProp>> getMethod, out DependencyPropertyKey propertyFieldKey, out DependencyProperty propertyField, TProp defaultValue = default(TProp), FrameworkPropertyMetadataOptions? options = null) where TTarget : DependencyObject {
            propertyFieldKey = DependencyProperty.RegisterAttachedReadOnly(Name(getMethod), typeof(TProp), typeof(T), Metadata<TTarget, TProp>(defaultValue, options, null)); propertyField = propertyFieldKey.DependencyProperty; return this;
        }
        public DependencyPropertyRegistrator<T> OverrideMetadata(DependencyProperty property, object defaultValue) { return OverrideMetadata(property, defaultValue, (Action<T>)null); }
        public DependencyPropertyRegistrator<T> OverrideMetadata(DependencyProperty property, object defaultValue, Action<T> changedCallback) {
            property.OverrideMetadata(typeof(T), new FrameworkPropertyMetadata(defaultValue, changedCallback == null ? (PropertyChangedCallback)null : (d, e) => changedCallback((T)(object)d))); return this;
        }
        public DependencyPropertyRegistrator<T> OverrideMetadata(DependencyProperty property, object defaultValue, Func<T, dynamic, object> coerceCallback, DevExpress.Internal.ImportTag tag = null) {
            property.OverrideMetadata(typeof(T), new FrameworkPropertyMetadata(defaultValue, null, (d, v) => coerceCallback((T)(object)d, v))); return this;
        }
        public DependencyPropertyRegistrator<T> OverrideDefaultStyleKey() { StyleKeyAccess.Key.OverrideMetadata(typeof(T), new FrameworkPropertyMetadata(typeof(T))); return this; }
        public DependencyPropertyRegistrator<T> RegisterServiceTemplateProperty<TService>(Expression<Func<T, DataTemplate>> property, out DependencyProperty propertyField, out Action<T, Action<TService>> serviceAccessor, Action<T> changedCallback = null) where TService : class {
            Register(property, out propertyField, null, changedCallback);
            var field = propertyField;
            serviceAccessor = (owner, action) => ServiceTemplatePropertyRegistrator.DoWithService(owner as DependencyObject, field, action);
            return this;
        }
    }
    class StyleKeyAccess : FrameworkElement { public static DependencyProperty Key { get { return DefaultStyleKeyProperty; } } }
    public static class ServiceTemplatePropertyRegistrator {
        public static DependencyPropertyRegistrator<T> RegisterServiceTemplateProperty<T, TService>(this DependencyPropertyRegistrator<T> registrator, Expression<Func<T, DataTemplate>> property, out DependencyProperty propertyField, out Action<T, Action<TService>> serviceAccessor, Action<T> changedCallback = null) where T : class where TService : class {
            return registrator.RegisterServiceTemplateProperty(property, out propertyField, out serviceAccessor, changedCallback);
        }
        internal static void DoWithService<TService>(DependencyObject owner, DependencyProperty templateProperty, Action<TService> action) where TService : class {
            var template = owner == null ? null : owner.GetValue(templateProperty) as DataTemplate;
            // A template's root is an element: the service is the root itself or one of the root's behaviors.
            var content = template == null ? null : template.LoadContent();
            var service = content as TService ?? (content == null ? null : System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.OfType<TService>(Interaction.GetBehaviors(content))));
            if(service == null) return;
            var behavior = service as Behavior;
            if(behavior != null && behavior.AssociatedObject == content) Interaction.GetBehaviors(content).Remove(behavior);
            if(behavior != null) Interaction.GetBehaviors(owner).Add(behavior);
            try { action(service); } finally { if(behavior != null) Interaction.GetBehaviors(owner).Remove(behavior); }
        }
    }
}
namespace DevExpress.Mvvm.UI.Native {
    public static class ImageLoader2 {
        public static byte[] ImageToByteArray(System.Windows.Media.ImageSource source, Func<Uri> getBaseUri) {
            var bitmap = source as System.Windows.Media.Imaging.BitmapSource;
            if(bitmap == null) return new byte[0];
            var encoder = new System.Windows.Media.Imaging.PngBitmapEncoder();
            encoder.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create(bitmap));
            using(var stream = new System.IO.MemoryStream()) { encoder.Save(stream); return stream.ToArray(); }
        }
    }
}
