// Plain stand-in for the framework's types (DevExpress.Xpf.Core), written from the library's calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DevExpress.Mvvm;

namespace DevExpress.Xpf.Core {
    public class Locker {
        int lockCount;
        public bool IsLocked { get { return lockCount > 0; } }
        public void Lock() { lockCount++; }
        public void Unlock() { lockCount--; }
        public void DoLockedAction(Action action) { Lock(); try { action(); } finally { Unlock(); } }
        public void DoIfNotLocked(Action action) { if(!IsLocked) action(); }
        public void DoLockedActionIfNotLocked(Action action) { if(!IsLocked) DoLockedAction(action); }
    }
    public class DXWindow : Window {
        /// <summary>
        /// Both flags are only stored in this stub and do not change the title bar, unlike
        /// DevExpress's window, which hides the title or icon when they are false.
        /// </summary>
        public static readonly DependencyProperty ShowTitleProperty = DependencyProperty.Register("ShowTitle", typeof(bool), typeof(DXWindow), new PropertyMetadata(true));
        public static readonly DependencyProperty ShowIconProperty = DependencyProperty.Register("ShowIcon", typeof(bool), typeof(DXWindow), new PropertyMetadata(true));
        public bool ShowTitle { get { return (bool)GetValue(ShowTitleProperty); } set { SetValue(ShowTitleProperty, value); } }
        public bool ShowIcon { get { return (bool)GetValue(ShowIconProperty); } set { SetValue(ShowIconProperty, value); } }
    }
    public class DXDialogWindow : DXWindow {
        public IEnumerable<UICommand> CommandsSource { get; set; }
        public UICommand DialogResultCommand { get; set; }
        // The content sits above a row of buttons, one per command; the one pressed is the result (the dialog result
        // says whether it was the default one, as a view that commits on closing reads it).
        public UICommand ShowDialogWindow() {
            var buttons = new FrameworkElementFactory(typeof(StackPanel));
            buttons.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            buttons.SetValue(HorizontalAlignmentProperty, HorizontalAlignment.Right);
            buttons.SetValue(DockPanel.DockProperty, Dock.Bottom);
            buttons.SetValue(MarginProperty, new Thickness(6));
            foreach(var command in CommandsSource ?? new UICommand[0]) {
                var button = new FrameworkElementFactory(typeof(Button));
                button.SetValue(ContentControl.ContentProperty, command.Caption);
                button.SetValue(Button.IsDefaultProperty, command.IsDefault);
                button.SetValue(Button.IsCancelProperty, command.IsCancel);
                button.SetValue(MinWidthProperty, 75d);
                button.SetValue(MarginProperty, new Thickness(6, 0, 0, 0));
                button.AddHandler(System.Windows.Controls.Primitives.ButtonBase.ClickEvent, new RoutedEventHandler((s, e) => Choose(command)));
                buttons.AppendChild(button);
            }
            var panel = new FrameworkElementFactory(typeof(DockPanel));
            panel.SetValue(Panel.BackgroundProperty, new TemplateBindingExtension(BackgroundProperty));
            panel.AppendChild(buttons);
            panel.AppendChild(new FrameworkElementFactory(typeof(ContentPresenter)));
            var root = new FrameworkElementFactory(typeof(System.Windows.Documents.AdornerDecorator));
            root.AppendChild(panel);
            Template = new ControlTemplate(typeof(DXDialogWindow)) { VisualTree = root };
            DialogResultCommand = null;
            ShowDialog();
            return DialogResultCommand;
        }
        void Choose(UICommand command) {
            if(command.Command != null) {
                if(!command.Command.CanExecute(null)) return;
                command.Command.Execute(null);
            }
            DialogResultCommand = command;
            if(IsVisible) DialogResult = command.IsDefault;
        }
    }
    public class DXMessageBoxService : IMessageBoxService {
        /// <summary>
        /// The buttons, icon and results map by name to the standard WPF message box, so no themed
        /// DevExpress message box is shown as in the library.
        /// </summary>
        public MessageResult Show(string messageBoxText, string caption, MessageButton button, MessageIcon icon, MessageResult defaultResult) {
            var result = MessageBox.Show(messageBoxText, caption, (MessageBoxButton)Enum.Parse(typeof(MessageBoxButton), button.ToString()), (MessageBoxImage)Enum.Parse(typeof(MessageBoxImage), icon.ToString()), (MessageBoxResult)Enum.Parse(typeof(MessageBoxResult), defaultResult.ToString()));
            return (MessageResult)Enum.Parse(typeof(MessageResult), result.ToString());
        }
    }
    public class ThemeTreeWalker { public string ThemeName { get; set; } }
    public static class ThemeManager {
        /// <summary>
        /// The walker is only stored and inherited down the tree in this stub; setting it applies
        /// no theme, unlike DevExpress's theme manager.
        /// </summary>
        public static readonly DependencyProperty TreeWalkerProperty = DependencyProperty.RegisterAttached("TreeWalker", typeof(ThemeTreeWalker), typeof(ThemeManager), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));
        public static ThemeTreeWalker GetTreeWalker(DependencyObject d) { return (ThemeTreeWalker)d.GetValue(TreeWalkerProperty); }
        public static void SetTreeWalker(DependencyObject d, ThemeTreeWalker value) { d.SetValue(TreeWalkerProperty, value); }
    }
    public class DXImageInfo {
        public DXImageInfo(string name) { Name = name; }
        public string Name { get; private set; }
        public Uri MakeUri() { return new Uri(Name, UriKind.RelativeOrAbsolute); }
    }
    public class DXImageConverter : TypeConverter {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) { return sourceType == typeof(string); }
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) { return value is string ? new DXImageInfo((string)value) : null; }
    }
    public static class DXImageHelper {
        /// <summary>
        /// Both overloads always give null in this stub, unlike DevExpress, which returns the named
        /// image of its own image set.
        /// </summary>
        public static ImageSource GetImageSource(string id, DevExpress.Utils.Design.ImageSize size, DevExpress.Utils.Design.ImageType type = DevExpress.Utils.Design.ImageType.Colored) { return null; }
        public static ImageSource GetImageSource(string path) { return null; }
    }
    public class DXImageExtension : System.Windows.Markup.MarkupExtension {
        public DXImageInfo Image { get; set; }
        public override object ProvideValue(IServiceProvider serviceProvider) { return Image == null ? null : DevExpress.Xpf.Core.Native.ImageSourceHelper.GetImageSource(Image.MakeUri()); }
    }
    public class SvgImageSourceExtension : System.Windows.Markup.MarkupExtension {
        public Uri Uri { get; set; }
        public Size Size { get; set; }
        /// <summary>
        /// Always null in this stub, unlike DevExpress, which builds an image from the SVG at Uri
        /// in the given size.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider) { return null; }
    }
    public static class XamlTemplateHelper {
        public static DataTemplate CreateDataTemplate(Type type) { return new DataTemplate() { VisualTree = new FrameworkElementFactory(type) }; }
        public static T CreateObjectFromTemplate<T>(DataTemplate template) where T : class { return template == null ? null : template.LoadContent() as T; }
    }
    public class SuperTipControl : ContentControl { }
    public class DXTabbedWindow : DXWindow { }
    public interface ILogicalOwner {
        void AddChild(object child);
        void RemoveChild(object child);
        bool IsLoaded { get; }
        double ActualWidth { get; }
        double ActualHeight { get; }
        event RoutedEventHandler Loaded;
    }
    public class DialogService : DevExpress.Mvvm.UI.ServiceBase, IDialogService {
        public DataTemplate ViewTemplate { get; set; }
        /// <summary>
        /// The view comes only from ViewTemplate; documentType, parameter and parentViewModel are
        /// ignored in this stub, unlike DevExpress, which locates the view by documentType and
        /// passes the parameter and parent view model on.
        /// </summary>
        public UICommand ShowDialog(IEnumerable<UICommand> dialogCommands, string title, string documentType, object viewModel, object parameter, object parentViewModel) {
            var window = new DXDialogWindow { CommandsSource = dialogCommands, Title = title, WindowStartupLocation = WindowStartupLocation.CenterOwner };
            var view = ViewTemplate != null ? ViewTemplate.LoadContent() : null;
            var element = view as FrameworkElement;
            if(element != null) element.DataContext = viewModel;
            window.Content = view ?? viewModel;
            window.Owner = AssociatedObject != null ? Window.GetWindow(AssociatedObject) : null;
            window.Closed += OnDialogWindowClosed;
            return window.ShowDialogWindow();
        }
        protected virtual void OnDialogWindowClosed(object sender, EventArgs e) { ((Window)sender).Closed -= OnDialogWindowClosed; }
    }
    public interface ICustomDialogService { bool ShowDialog(string title, object viewModel); }
    // Shows the page it navigates to in the element it is attached to (inherited as Service there, so the
    // page's view binds Current and GoForwardCommand); going forward asks the page, which may navigate itself.
    public class WizardService : DevExpress.Mvvm.UI.ServiceBase, IWizardService {
        public static readonly DependencyProperty ServiceProperty = DependencyProperty.RegisterAttached("Service", typeof(WizardService), typeof(WizardService), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));
        public static readonly DependencyProperty CurrentProperty = DependencyProperty.Register("Current", typeof(object), typeof(WizardService), new PropertyMetadata(null));
        public static WizardService GetService(DependencyObject d) { return (WizardService)d.GetValue(ServiceProperty); }
        public WizardService() { GoForwardCommand = new DelegateCommand(GoForward, () => (Current as ISupportWizardNextCommand)?.CanGoForward ?? false); }
        public object Current { get { return GetValue(CurrentProperty); } private set { SetValue(CurrentProperty, value); } }
        public DelegateCommand GoForwardCommand { get; private set; }
        public void Navigate(object viewModel) { Current = viewModel; GoForwardCommand.RaiseCanExecuteChanged(); }
        void GoForward() { (Current as ISupportWizardNextCommand)?.OnGoForward(new CancelEventArgs()); }
        protected override void OnAttached() { base.OnAttached(); AssociatedObject.SetValue(ServiceProperty, this); }
        protected override void OnDetaching() { AssociatedObject.ClearValue(ServiceProperty); base.OnDetaching(); }
    }
    public enum TabControlDragDropMode { None, Document, Full }
    public enum NewButtonShowMode { NoWhere, InHeaderArea, InTabPanel, InHeaderAreaAndTabPanel }
}
namespace DevExpress.Xpf.Core.Native {
    using System.IO;
    using System.Linq;
    using System.Windows.Input;
    using System.Windows.Media.Imaging;
    public static class ImageSourceHelper {
        public static ImageSource GetImageSource(Stream stream) { if(stream == null) return null; var image = new BitmapImage(); image.BeginInit(); image.StreamSource = stream; image.CacheOption = BitmapCacheOption.OnLoad; image.EndInit(); return image; }
        // A relative URI names an image of the framework's own library, which the stand-ins don't hold: no image.
        public static ImageSource GetImageSource(Uri uri) { return uri == null || !uri.IsAbsoluteUri ? null : new BitmapImage(uri); }
    }
    public static class LayoutHelper {
        public static DependencyObject GetParent(DependencyObject element, bool useLogicalTree = false) {
            if(element == null) return null;
            DependencyObject parent = element is Visual || element is System.Windows.Media.Media3D.Visual3D ? VisualTreeHelper.GetParent(element) : null;
            if(parent == null || useLogicalTree) parent = LogicalTreeHelper.GetParent(element) ?? parent;
            return parent;
        }
        public static DependencyObject FindLayoutOrVisualParentObject(DependencyObject child, Predicate<DependencyObject> predicate, bool useLogicalTree = false, DependencyObject stopSearchNode = null) {
            for(var current = child; current != null && current != stopSearchNode; current = GetParent(current, useLogicalTree))
                if(predicate(current)) return current;
            return null;
        }
        public static T FindParentObject<T>(DependencyObject child) where T : class { return FindLayoutOrVisualParentObject(child, x => x is T) as T; }
    }
    public class MergedEnumerator : System.Collections.IEnumerator {
        readonly System.Collections.IEnumerator[] enumerators;
        int index;
        public MergedEnumerator(System.Collections.IEnumerator[] enumerators) { this.enumerators = enumerators ?? new System.Collections.IEnumerator[0]; }
        public object Current { get { return enumerators[index].Current; } }
        public bool MoveNext() {
            for(; index < enumerators.Length; index++)
                if(enumerators[index] != null && enumerators[index].MoveNext()) return true;
            return false;
        }
        public void Reset() { index = 0; foreach(var e in enumerators) e?.Reset(); }
    }
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Field, AllowMultiple = true)]
    public sealed class IgnoreDependencyPropertiesConsistencyCheckerAttribute : Attribute { }
    public static class ModifierKeysHelper { public static ModifierKeys GetKeyboardModifiers() { return Keyboard.Modifiers; } }
    public static class TemplateHelper { public static T LoadFromTemplate<T>(FrameworkTemplate template) where T : class { return (template as DataTemplate)?.LoadContent() as T; } }
}
namespace DevExpress.Xpf.Core.Internal {
    using System.Reflection;
    public class ReflectionHelper {
        public object GetPropertyValue(object obj, string propertyName, BindingFlags flags) {
            if(obj == null || string.IsNullOrEmpty(propertyName)) return null;
            var property = obj.GetType().GetProperty(propertyName, flags);
            return property == null ? null : property.GetValue(obj, null);
        }
    }
}
