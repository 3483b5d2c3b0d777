// Plain stand-in for the framework's MVVM types (DevExpress.Mvvm), written from the library's calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Input;
using DevExpress.Mvvm.Native;

namespace DevExpress.Mvvm {
    public abstract class BindableBase : INotifyPropertyChanged {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public event PropertyChangedEventHandler PropertyChanged;
        public static string GetPropertyName<T>(Expression<Func<T>> expression) { return ExpressionHelper.GetPropertyName(expression); }
        protected T GetProperty<T>(Expression<Func<T>> expression) { object v; return values.TryGetValue(GetPropertyName(expression), out v) ? (T)v : default(T); }
        protected bool SetProperty<T>(Expression<Func<T>> expression, T value) { return SetProperty(expression, value, (Action)null); }
        protected bool SetProperty<T>(Expression<Func<T>> expression, T value, Action changedCallback) {
            string name = GetPropertyName(expression);
            object old; if(values.TryGetValue(name, out old) && Equals(old, value)) return false;
            values[name] = value; RaisePropertyChanged(name); changedCallback?.Invoke(); return true;
        }
        protected bool SetProperty<T>(ref T storage, T value, string propertyName) { return SetProperty(ref storage, value, propertyName, null); }
        protected bool SetProperty<T>(ref T storage, T value, string propertyName, Action changedCallback) {
            if(EqualityComparer<T>.Default.Equals(storage, value)) return false;
            storage = value; RaisePropertyChanged(propertyName); changedCallback?.Invoke(); return true;
        }
        protected void RaisePropertyChanged(string propertyName) { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName)); }
        protected void RaisePropertyChanged<T>(Expression<Func<T>> expression) { RaisePropertyChanged(GetPropertyName(expression)); }
        protected void RaisePropertiesChanged(params string[] propertyNames) { foreach(var n in propertyNames ?? new string[0]) RaisePropertyChanged(n); }
        protected void RaisePropertiesChanged<T1, T2>(Expression<Func<T1>> e1, Expression<Func<T2>> e2) { RaisePropertyChanged(e1); RaisePropertyChanged(e2); }
        protected void RaisePropertiesChanged<T1, T2, T3>(Expression<Func<T1>> e1, Expression<Func<T2>> e2, Expression<Func<T3>> e3) { RaisePropertyChanged(e1); RaisePropertyChanged(e2); RaisePropertyChanged(e3); }
    }
    public interface ISupportParentViewModel { object ParentViewModel { get; set; } }
    public interface ISupportParameter { object Parameter { get; set; } }
    public interface ISupportServices { IServiceContainer ServiceContainer { get; } }
    public enum ServiceSearchMode { PreferLocal, LocalOnly, PreferParents }
    public interface IServiceContainer {
        void Clear();
        void RegisterService(object service, bool yieldToParent = false);
        void RegisterService(string key, object service, bool yieldToParent = false);
        void UnregisterService(object service);
        T GetService<T>(ServiceSearchMode searchMode = ServiceSearchMode.PreferLocal) where T : class;
        T GetService<T>(string key, ServiceSearchMode searchMode = ServiceSearchMode.PreferLocal) where T : class;
    }
    public class ServiceContainer : IServiceContainer {
        readonly List<KeyValuePair<string, object>> services = new List<KeyValuePair<string, object>>();
        readonly object owner;
        public ServiceContainer(object owner) { this.owner = owner; }
        IServiceContainer Parent { get { return ((owner as ISupportParentViewModel)?.ParentViewModel as ISupportServices)?.ServiceContainer; } }
        public void Clear() { services.Clear(); }
        public void RegisterService(object service, bool yieldToParent = false) { RegisterService(null, service, yieldToParent); }
        /// <summary>
        /// yieldToParent is ignored in this stub, so a local service always wins under the default
        /// search mode. In the DevExpress ServiceContainer, a service registered with yieldToParent
        /// set gives way to a parent's service of the same type.
        /// </summary>
        public void RegisterService(string key, object service, bool yieldToParent = false) { UnregisterService(service); services.Add(new KeyValuePair<string, object>(key, service)); }
        public void UnregisterService(object service) { services.RemoveAll(x => ReferenceEquals(x.Value, service)); }
        public T GetService<T>(ServiceSearchMode searchMode = ServiceSearchMode.PreferLocal) where T : class { return Find<T>(null, false, searchMode); }
        public T GetService<T>(string key, ServiceSearchMode searchMode = ServiceSearchMode.PreferLocal) where T : class { return Find<T>(key, true, searchMode); }
        T Find<T>(string key, bool byKey, ServiceSearchMode mode) where T : class {
            T local = services.Where(x => !byKey || x.Key == key).Select(x => x.Value).OfType<T>().LastOrDefault();
            if(mode == ServiceSearchMode.LocalOnly) return local;
            T parent = Parent == null ? null : (byKey ? Parent.GetService<T>(key, mode) : Parent.GetService<T>(mode));
            return mode == ServiceSearchMode.PreferParents ? parent ?? local : local ?? parent;
        }
    }
    public static class ServiceContainerExtensions {
        public static T GetRequiredService<T>(this IServiceContainer container, ServiceSearchMode searchMode = ServiceSearchMode.PreferLocal) where T : class {
            var s = container.GetService<T>(searchMode); if(s == null) throw new InvalidOperationException("Service not found: " + typeof(T).Name); return s;
        }
    }
    public abstract class ViewModelBase : BindableBase, ISupportParentViewModel, ISupportParameter, ISupportServices {
        IServiceContainer serviceContainer;
        object parameter, parentViewModel;
        /// <summary>
        /// Always false in this stub. The DevExpress ViewModelBase reports true when the code runs
        /// inside a visual designer, so design-time branches never run here.
        /// </summary>
        public static bool IsInDesignMode { get { return false; } }
        public object Parameter { get { return parameter; } set { if(parameter == value) return; parameter = value; OnParameterChanged(value); } }
        public object ParentViewModel { get { return parentViewModel; } set { if(parentViewModel == value) return; parentViewModel = value; OnParentViewModelChanged(value); } }
        protected IServiceContainer ServiceContainer { get { return serviceContainer ?? (serviceContainer = new ServiceContainer(this)); } }
        IServiceContainer ISupportServices.ServiceContainer { get { return ServiceContainer; } }
        protected virtual void OnParameterChanged(object parameter) { }
        protected virtual void OnParentViewModelChanged(object parentViewModel) { }
        protected T GetService<T>(ServiceSearchMode searchMode = ServiceSearchMode.PreferLocal) where T : class { return ServiceContainer.GetService<T>(searchMode); }
        protected T GetService<T>(string key, ServiceSearchMode searchMode = ServiceSearchMode.PreferLocal) where T : class { return ServiceContainer.GetService<T>(key, searchMode); }
    }

    public interface IDelegateCommand : ICommand { void RaiseCanExecuteChanged(); }
    public interface ICommand<T> : ICommand { void Execute(T param); bool CanExecute(T param); }
    public abstract class CommandBase<T> : IDelegateCommand, ICommand<T> {
        readonly Func<T, bool> canExecute;
        readonly bool useCommandManager;
        EventHandler canExecuteChanged;
        protected CommandBase(Func<T, bool> canExecute, bool? useCommandManager = null) { this.canExecute = canExecute; this.useCommandManager = useCommandManager ?? true; }
        // With the command manager (the default) a handler is also called whenever WPF re-queries the commands;
        // the command keeps the handler, which the manager holds weakly.
        public event EventHandler CanExecuteChanged {
            add { canExecuteChanged += value; if(useCommandManager) RequerySuggested(value, true); }
            remove { canExecuteChanged -= value; if(useCommandManager) RequerySuggested(value, false); }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void RequerySuggested(EventHandler handler, bool add) { if(add) CommandManager.RequerySuggested += handler; else CommandManager.RequerySuggested -= handler; }
        public bool CanExecute(T parameter) { return canExecute == null || canExecute(parameter); }
        public abstract void Execute(T parameter);
        public void RaiseCanExecuteChanged() { canExecuteChanged?.Invoke(this, EventArgs.Empty); }
        bool ICommand.CanExecute(object parameter) { return CanExecute(Convert(parameter)); }
        void ICommand.Execute(object parameter) { Execute(Convert(parameter)); }
        static T Convert(object parameter) {
            if(parameter == null || parameter is T) return parameter == null ? default(T) : (T)parameter;
            var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            return type.IsEnum ? (T)Enum.Parse(type, parameter.ToString()) : (T)System.Convert.ChangeType(parameter, type, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
    public class DelegateCommand<T> : CommandBase<T> {
        readonly Action<T> execute;
        public DelegateCommand(Action<T> execute) : this(execute, null) { }
        public DelegateCommand(Action<T> execute, Func<T, bool> canExecute) : this(execute, canExecute, null) { }
        public DelegateCommand(Action<T> execute, Func<T, bool> canExecute, bool? useCommandManager) : base(canExecute, useCommandManager) { this.execute = execute; }
        public override void Execute(T parameter) { if(CanExecute(parameter)) execute?.Invoke(parameter); }
    }
    public class DelegateCommand : DelegateCommand<object> {
        public DelegateCommand(Action execute) : this(execute, null) { }
        public DelegateCommand(Action execute, bool useCommandManager) : this(execute, null, useCommandManager) { }
        public DelegateCommand(Action execute, Func<bool> canExecute) : this(execute, canExecute, null) { }
        public DelegateCommand(Action execute, Func<bool> canExecute, bool? useCommandManager) : base(x => execute(), canExecute == null ? (Func<object, bool>)null : x => canExecute(), useCommandManager) { }
        public void Execute() { Execute(null); }
        public bool CanExecute() { return CanExecute(null); }
    }

    public enum MessageButton { OK, OKCancel, YesNoCancel, YesNo }
    public enum MessageIcon { None, Error, Question, Warning, Information, Hand = Error, Stop = Error, Exclamation = Warning, Asterisk = Information }
    public enum MessageResult { None, OK, Cancel, Yes, No }
    public interface IMessageBoxService { MessageResult Show(string messageBoxText, string caption, MessageButton button, MessageIcon icon, MessageResult defaultResult); }
    public static class MessageBoxServiceExtensions {
        public static MessageResult ShowMessage(this IMessageBoxService service, string messageBoxText, string caption, MessageButton button, MessageIcon icon, MessageResult defaultResult) { return service.Show(messageBoxText, caption, button, icon, defaultResult); }
        public static MessageResult ShowMessage(this IMessageBoxService service, string messageBoxText, string caption, MessageButton button, MessageIcon icon) { return service.Show(messageBoxText, caption, button, icon, MessageResult.None); }
        public static MessageResult ShowMessage(this IMessageBoxService service, string messageBoxText, string caption, MessageButton button) { return service.Show(messageBoxText, caption, button, MessageIcon.None, MessageResult.None); }
        public static MessageResult ShowMessage(this IMessageBoxService service, string messageBoxText, string caption) { return service.Show(messageBoxText, caption, MessageButton.OK, MessageIcon.None, MessageResult.None); }
        public static MessageResult ShowMessage(this IMessageBoxService service, string messageBoxText) { return service.Show(messageBoxText, string.Empty, MessageButton.OK, MessageIcon.None, MessageResult.None); }
    }

    public class UICommand : BindableBase {
        public UICommand() { }
        public UICommand(object id, object caption, ICommand command, bool isDefault, bool isCancel, object tag = null) { Id = id; Caption = caption; Command = command; IsDefault = isDefault; IsCancel = isCancel; Tag = tag; }
        public object Id { get; set; }
        public object Caption { get; set; }
        public ICommand Command { get; set; }
        public bool IsDefault { get; set; }
        public bool IsCancel { get; set; }
        public object Tag { get; set; }
        public static List<UICommand> GenerateFromMessageButton(MessageButton button, MessageResult? defaultButton = null, MessageResult? cancelButton = null) {
            var results = button == MessageButton.OK ? new[] { MessageResult.OK } : button == MessageButton.OKCancel ? new[] { MessageResult.OK, MessageResult.Cancel }
                : button == MessageButton.YesNo ? new[] { MessageResult.Yes, MessageResult.No } : new[] { MessageResult.Yes, MessageResult.No, MessageResult.Cancel };
            var def = defaultButton ?? results[0];
            var cancel = cancelButton ?? (results.Contains(MessageResult.Cancel) ? MessageResult.Cancel : results.Last());
            return results.Select(r => new UICommand(r, r.ToString(), null, r == def, r == cancel, r)).ToList();
        }
    }
    public interface IDialogService { UICommand ShowDialog(IEnumerable<UICommand> dialogCommands, string title, string documentType, object viewModel, object parameter, object parentViewModel); }
    public static class DialogServiceExtensions {
        public static UICommand ShowDialog(this IDialogService service, IEnumerable<UICommand> dialogCommands, string title, object viewModel) { return service.ShowDialog(dialogCommands, title, null, viewModel, null, null); }
        public static UICommand ShowDialog(this IDialogService service, IEnumerable<UICommand> dialogCommands, string title, string documentType, object viewModel) { return service.ShowDialog(dialogCommands, title, documentType, viewModel, null, null); }
        public static MessageResult ShowDialog(this IDialogService service, MessageButton dialogButtons, string title, object viewModel) { return ShowDialog(service, dialogButtons, title, null, viewModel); }
        public static MessageResult ShowDialog(this IDialogService service, MessageButton dialogButtons, string title, string documentType, object viewModel) {
            var result = service.ShowDialog(UICommand.GenerateFromMessageButton(dialogButtons), title, documentType, viewModel, null, null);
            return result?.Id is MessageResult ? (MessageResult)result.Id : MessageResult.None;
        }
    }

    public interface IFileInfo {
        string Name { get; }
        string DirectoryName { get; }
        long Length { get; }
        bool Exists { get; }
        System.IO.Stream OpenRead();
        System.IO.Stream OpenWrite();
        System.IO.Stream Open(System.IO.FileMode mode, System.IO.FileAccess access);
    }
    public interface IFileDialogServiceBase {
        bool CheckFileExists { get; set; }
        bool AddExtension { get; set; }
        bool AutoUpgradeEnabled { get; set; }
        bool CheckPathExists { get; set; }
        bool DereferenceLinks { get; set; }
        string InitialDirectory { get; set; }
        bool RestoreDirectory { get; set; }
        bool ShowHelp { get; set; }
        bool SupportMultiDottedExtensions { get; set; }
        string Title { get; set; }
        bool ValidateNames { get; set; }
        void Reset();
    }
    public interface IOpenFileDialogService : IFileDialogServiceBase {
        string Filter { get; set; }
        int FilterIndex { get; set; }
        bool ShowDialog(Action<System.ComponentModel.CancelEventArgs> fileOK, string directoryName);
        IFileInfo File { get; }
        IEnumerable<IFileInfo> Files { get; }
    }
    public interface ISaveFileDialogService : IFileDialogServiceBase {
        string DefaultExt { get; set; }
        string DefaultFileName { get; set; }
        string Filter { get; set; }
        int FilterIndex { get; set; }
        bool ShowDialog(Action<System.ComponentModel.CancelEventArgs> fileOK, string directoryName, string fileName);
        IFileInfo File { get; }
    }
    public static class FileDialogServiceExtensions {
        public static bool ShowDialog(this IOpenFileDialogService service) { return service.ShowDialog(null, null); }
        public static bool ShowDialog(this IOpenFileDialogService service, string directoryName) { return service.ShowDialog(null, directoryName); }
        public static bool ShowDialog(this ISaveFileDialogService service) { return service.ShowDialog(null, null, null); }
        public static bool ShowDialog(this ISaveFileDialogService service, string directoryName, string fileName) { return service.ShowDialog(null, directoryName, fileName); }
        public static string GetFullFileName(this IOpenFileDialogService service) { return service.File.GetFullFileName(); }
        public static string GetFullFileName(this ISaveFileDialogService service) { return service.File.GetFullFileName(); }
        public static string GetFullFileName(this IFileInfo fileInfo) { return fileInfo == null ? string.Empty : System.IO.Path.Combine(fileInfo.DirectoryName, fileInfo.Name); }
    }
    public interface ISplashScreenService {
        bool IsSplashScreenActive { get; }
        void ShowSplashScreen(string documentType);
        void HideSplashScreen();
        void SetSplashScreenProgress(double progress, double maxProgress);
        void SetSplashScreenState(object state);
    }
    public static class SplashScreenServiceExtensions { public static void ShowSplashScreen(this ISplashScreenService service) { service.ShowSplashScreen(null); } }
    public interface ICurrentWindowService {
        void Close();
        void SetWindowState(System.Windows.WindowState state);
        void Activate();
        void Hide();
        void Show();
    }
    public interface IWizardService { object Current { get; } void Navigate(object viewModel); }
    public interface ISupportWizardNextCommand { bool CanGoForward { get; } void OnGoForward(CancelEventArgs e); }
    public interface IDocumentOwner { void Close(IDocumentContent documentContent, bool force = true); }
    public interface IDocumentContent {
        IDocumentOwner DocumentOwner { get; set; }
        object Title { get; }
        void OnClose(CancelEventArgs e);
        void OnDestroy();
    }
}
