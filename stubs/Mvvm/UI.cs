// Plain stand-in for the framework's MVVM UI types (DevExpress.Mvvm.UI, DevExpress.Mvvm.UI.Interactivity), written from the library's calls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Mvvm.UI.Interactivity;

namespace DevExpress.Mvvm.UI.Interactivity {
    public abstract class Behavior : Freezable {
        readonly Type associatedType;
        protected Behavior(Type associatedType) { this.associatedType = associatedType; }
        public DependencyObject AssociatedObject { get; private set; }
        protected Type AssociatedType { get { return associatedType; } }
        internal bool AttachesTo(DependencyObject obj) { return associatedType.IsInstanceOfType(obj); }
        public bool IsAttached { get { return AssociatedObject != null; } }
        public void Attach(DependencyObject obj) {
            if(obj == AssociatedObject) return;
            if(AssociatedObject != null) throw new InvalidOperationException("The behavior is already attached.");
            // The stub's Attach does not check the object's type, so a direct call attaches it to
            // an object of any type, and only BehaviorCollection.Update filters by AttachesTo; the
            // library's Attach throws InvalidOperationException for an object that is not of the
            // associated type.
            AssociatedObject = obj; OnAttached();
        }
        public void Detach() { if(AssociatedObject == null) return; OnDetaching(); AssociatedObject = null; }
        protected virtual void OnAttached() { }
        protected virtual void OnDetaching() { }
        protected override Freezable CreateInstanceCore() { return (Freezable)Activator.CreateInstance(GetType()); }
    }
    public abstract class Behavior<T> : Behavior where T : DependencyObject {
        protected Behavior() : base(typeof(T)) { }
        public new T AssociatedObject { get { return base.AssociatedObject as T; } }
    }
    // A Freezable collection held by its owner, so that its behaviors share the owner's inheritance context and their
    // bindings read the owner's DataContext.
    public class BehaviorCollection : FreezableCollection<Behavior> {
        readonly List<Behavior> attached = new List<Behavior>();
        public BehaviorCollection() { ((System.Collections.Specialized.INotifyCollectionChanged)this).CollectionChanged += (s, e) => Update(); }
        internal DependencyObject Owner { get; set; }
        // A behavior waits, unattached, in a holder of another type (a behaviors template's panel) until it is moved to its own object.
        void Update() {
            foreach(var b in attached.Except(this).ToList()) { b.Detach(); attached.Remove(b); }
            foreach(var b in this.Except(attached).Where(x => Owner != null && x.AttachesTo(Owner)).ToList()) { attached.Add(b); b.Attach(Owner); }
        }
        protected override Freezable CreateInstanceCore() { return new BehaviorCollection(); }
    }
    public static class Interaction {
        public static readonly DependencyProperty BehaviorsProperty = DependencyProperty.RegisterAttached("BehaviorsInternal", typeof(BehaviorCollection), typeof(Interaction), new PropertyMetadata(null));
        public static readonly DependencyProperty BehaviorsTemplateProperty = DependencyProperty.RegisterAttached("BehaviorsTemplate", typeof(DataTemplate), typeof(Interaction), new PropertyMetadata(null, OnBehaviorsTemplateChanged));
        public static BehaviorCollection GetBehaviors(DependencyObject d) {
            var behaviors = (BehaviorCollection)d.GetValue(BehaviorsProperty);
            if(behaviors == null) d.SetValue(BehaviorsProperty, behaviors = new BehaviorCollection { Owner = d });
            return behaviors;
        }
        public static DataTemplate GetBehaviorsTemplate(DependencyObject d) { return (DataTemplate)d.GetValue(BehaviorsTemplateProperty); }
        public static void SetBehaviorsTemplate(DependencyObject d, DataTemplate value) { d.SetValue(BehaviorsTemplateProperty, value); }
        static void OnBehaviorsTemplateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            var content = (e.NewValue as DataTemplate)?.LoadContent();
            var behavior = content as Behavior;
            if(behavior != null) { GetBehaviors(d).Add(behavior); return; }
            var panel = content as System.Windows.Controls.Panel;
            if(panel == null) return;
            foreach(var b in Interaction.GetBehaviors(panel).ToList()) { Interaction.GetBehaviors(panel).Remove(b); GetBehaviors(d).Add(b); }
        }
    }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class TargetTypeAttribute : Attribute {
        public TargetTypeAttribute(Type targetType) : this(true, targetType) { }
        public TargetTypeAttribute(bool isTargetType, Type targetType) { IsTargetType = isTargetType; TargetType = targetType; }
        public bool IsTargetType { get; private set; }
        public Type TargetType { get; private set; }
    }
}
namespace DevExpress.Mvvm.UI {
    public interface IEventArgsConverter { object Convert(object sender, object args); }
    // Runs its Command when the associated object raises the event named EventName (found by reflection), with the
    // event's args (through EventArgsConverter when it has one) when PassEventArgsToCommand is set.
    public class EventToCommand : Behavior<DependencyObject> {
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command", typeof(ICommand), typeof(EventToCommand), new PropertyMetadata(null));
        public ICommand Command { get { return (ICommand)GetValue(CommandProperty); } set { SetValue(CommandProperty, value); } }
        public string EventName { get; set; }
        public IEventArgsConverter EventArgsConverter { get; set; }
        public bool PassEventArgsToCommand { get; set; }
        Delegate handler;
        protected override void OnAttached() {
            base.OnAttached();
            // EventName has no default in this stub, so attaching without one fails inside
            // GetEvent; the library's EventToCommand handles Loaded when no event name is set.
            var info = AssociatedObject.GetType().GetEvent(EventName);
            handler = Delegate.CreateDelegate(info.EventHandlerType, this, typeof(EventToCommand).GetMethod("OnEvent", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic));
            info.AddEventHandler(AssociatedObject, handler);
        }
        protected override void OnDetaching() { AssociatedObject.GetType().GetEvent(EventName).RemoveEventHandler(AssociatedObject, handler); base.OnDetaching(); }
        void OnEvent(object sender, EventArgs e) {
            // The stub has no CommandParameter, so without PassEventArgsToCommand the command
            // always gets null, whereas the library's EventToCommand passes its CommandParameter.
            object parameter = !PassEventArgsToCommand ? null : EventArgsConverter != null ? EventArgsConverter.Convert(sender, e) : e;
            if(Command != null && Command.CanExecute(parameter)) Command.Execute(parameter);
        }
    }
    public interface IViewLocator {
        object ResolveView(string name);
        Type ResolveViewType(string name);
        string GetViewTypeName(Type type);
    }
    public abstract partial class ServiceBase : Behavior<FrameworkElement> {
        public static readonly DependencyProperty NameProperty = DependencyProperty.Register("Name", typeof(string), typeof(ServiceBase), new PropertyMetadata(null));
        public string Name { get { return (string)GetValue(NameProperty); } set { SetValue(NameProperty, value); } }
        public bool YieldToParent { get; set; }
    }
    public abstract class WindowAwareServiceBase : ServiceBase {
        public static readonly DependencyProperty WindowProperty = DependencyProperty.Register("Window", typeof(Window), typeof(WindowAwareServiceBase), new PropertyMetadata(null, (d, e) => ((WindowAwareServiceBase)d).OnActualWindowChanged((Window)e.OldValue)));
        public Window Window { get { return (Window)GetValue(WindowProperty); } set { SetValue(WindowProperty, value); } }
        public Window ActualWindow { get { return Window ?? (AssociatedObject == null ? null : AssociatedObject as Window ?? Window.GetWindow(AssociatedObject)); } }
        protected abstract void OnActualWindowChanged(Window oldWindow);
    }
    public class CurrentWindowService : WindowAwareServiceBase, ICurrentWindowService {
        public ICommand ClosingCommand { get; set; }
        Window subscribed;
        protected override void OnAttached() { base.OnAttached(); Subscribe(); }
        protected override void OnDetaching() { Unsubscribe(); base.OnDetaching(); }
        protected override void OnActualWindowChanged(Window oldWindow) { Unsubscribe(); Subscribe(); }
        void Subscribe() { subscribed = ActualWindow; if(subscribed != null) subscribed.Closing += OnClosing; }
        void Unsubscribe() { if(subscribed != null) subscribed.Closing -= OnClosing; subscribed = null; }
        void OnClosing(object sender, CancelEventArgs e) { if(ClosingCommand != null && ClosingCommand.CanExecute(e)) ClosingCommand.Execute(e); }
        public void Close() { ActualWindow?.Close(); }
        public void SetWindowState(WindowState state) { if(ActualWindow != null) ActualWindow.WindowState = state; }
        public void Activate() { ActualWindow?.Activate(); }
        public void Hide() { ActualWindow?.Hide(); }
        public void Show() { ActualWindow?.Show(); }
    }
    public static class LayoutTreeHelper {
        public static IEnumerable<DependencyObject> GetVisualChildren(DependencyObject parent) {
            var stack = new Stack<DependencyObject>(); stack.Push(parent);
            while(stack.Count > 0) {
                var current = stack.Pop();
                if(!(current is Visual || current is System.Windows.Media.Media3D.Visual3D)) continue;
                for(int i = VisualTreeHelper.GetChildrenCount(current) - 1; i >= 0; i--) { var child = VisualTreeHelper.GetChild(current, i); yield return child; stack.Push(child); }
            }
        }
        public static IEnumerable<DependencyObject> GetVisualParents(DependencyObject child, DependencyObject stopNode = null) {
            for(var parent = VisualTreeHelper.GetParent(child); parent != null && parent != stopNode; parent = VisualTreeHelper.GetParent(parent)) yield return parent;
        }
    }
    class FileInfoWrapper : IFileInfo {
        readonly FileInfo info;
        public FileInfoWrapper(string fileName) { info = new FileInfo(fileName); }
        public string Name { get { return info.Name; } }
        public string DirectoryName { get { return info.DirectoryName; } }
        public long Length { get { return info.Length; } }
        public bool Exists { get { return info.Exists; } }
        public Stream OpenRead() { return info.OpenRead(); }
        public Stream OpenWrite() { return info.Open(FileMode.Create, FileAccess.Write); }
        public Stream Open(FileMode mode, FileAccess access) { return info.Open(mode, access); }
    }
    public abstract class FileDialogServiceBase : ServiceBase, IFileDialogServiceBase {
        public bool CheckFileExists { get; set; }
        public bool AddExtension { get; set; } = true;
        public bool AutoUpgradeEnabled { get; set; } = true;
        public bool CheckPathExists { get; set; } = true;
        public bool DereferenceLinks { get; set; } = true;
        public string InitialDirectory { get; set; }
        public bool RestoreDirectory { get; set; }
        public bool ShowHelp { get; set; }
        public bool SupportMultiDottedExtensions { get; set; }
        public string Title { get; set; }
        public bool ValidateNames { get; set; } = true;
        public string Filter { get; set; }
        public int FilterIndex { get; set; } = 1;
        public IFileInfo File { get; protected set; }
        public virtual void Reset() { File = null; Filter = null; Title = null; InitialDirectory = null; FilterIndex = 1; }
        protected bool Show(Microsoft.Win32.FileDialog dialog, Action<CancelEventArgs> fileOK, string directoryName, string fileName) {
            // AutoUpgradeEnabled, ShowHelp and SupportMultiDottedExtensions are stored but never
            // passed on, because this stub shows Microsoft.Win32 dialogs, which have no such
            // settings; the library's file dialog services show Windows Forms dialogs and apply
            // them.
            dialog.AddExtension = AddExtension; dialog.CheckFileExists = CheckFileExists; dialog.CheckPathExists = CheckPathExists; dialog.DereferenceLinks = DereferenceLinks;
            dialog.InitialDirectory = directoryName ?? InitialDirectory; dialog.RestoreDirectory = RestoreDirectory; dialog.Title = Title ?? string.Empty;
            dialog.ValidateNames = ValidateNames; dialog.Filter = Filter ?? string.Empty; dialog.FilterIndex = FilterIndex; dialog.FileName = fileName ?? string.Empty;
            if(fileOK != null) dialog.FileOk += (s, e) => fileOK(e);
            bool result = dialog.ShowDialog(ActualOwner) == true;
            if(result) { File = new FileInfoWrapper(dialog.FileName); FilterIndex = dialog.FilterIndex; }
            return result;
        }
        Window ActualOwner { get { return AssociatedObject == null ? null : Window.GetWindow(AssociatedObject); } }
    }
    public class OpenFileDialogService : FileDialogServiceBase, IOpenFileDialogService {
        public bool Multiselect { get; set; }
        public IEnumerable<IFileInfo> Files { get; private set; } = Enumerable.Empty<IFileInfo>();
        public bool ShowDialog(Action<CancelEventArgs> fileOK, string directoryName) {
            var dialog = new Microsoft.Win32.OpenFileDialog { Multiselect = Multiselect };
            bool result = Show(dialog, fileOK, directoryName, null);
            Files = result ? dialog.FileNames.Select(x => (IFileInfo)new FileInfoWrapper(x)).ToList() : Enumerable.Empty<IFileInfo>();
            return result;
        }
        protected override Freezable CreateInstanceCore() { return new OpenFileDialogService(); }
    }
    public class SaveFileDialogService : FileDialogServiceBase, ISaveFileDialogService {
        public string DefaultExt { get; set; }
        public string DefaultFileName { get; set; }
        public bool OverwritePrompt { get; set; } = true;
        public bool ShowDialog(Action<CancelEventArgs> fileOK, string directoryName, string fileName) {
            return Show(new Microsoft.Win32.SaveFileDialog { DefaultExt = DefaultExt ?? string.Empty, OverwritePrompt = OverwritePrompt }, fileOK, directoryName, fileName ?? DefaultFileName);
        }
        protected override Freezable CreateInstanceCore() { return new SaveFileDialogService(); }
    }
}
namespace DevExpress.Mvvm.UI {
    public class BooleanToVisibilityConverter : System.Windows.Data.IValueConverter {
        public bool Inverse { get; set; }
        public bool HiddenInsteadOfCollapsed { get; set; }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            bool flag = value is bool ? (bool)value : value is bool? ? ((bool?)value).GetValueOrDefault() : false;
            if(Inverse) flag = !flag;
            return flag ? Visibility.Visible : HiddenInsteadOfCollapsed ? Visibility.Hidden : Visibility.Collapsed;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            bool flag = value is Visibility && (Visibility)value == Visibility.Visible;
            return Inverse ? !flag : flag;
        }
    }
}
