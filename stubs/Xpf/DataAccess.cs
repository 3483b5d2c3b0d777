// Plain stand-in for the framework's types (DevExpress.Xpf.DataAccess and its sub-namespaces), written from the library's calls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Data;
using DevExpress.Data.WizardFramework;
using DevExpress.DataAccess.UI.Wizard;
using DevExpress.DataAccess.Wizard.Model;
using DevExpress.Mvvm;

namespace DevExpress.Xpf.DataAccess.DataSourceWizard {
    public class DataSourceWizardSettings { public SqlWizardSettings SqlWizardSettings { get; } = new SqlWizardSettings(); }
    public abstract class EntryBase { public Type ServiceType { get; set; } }
    public class InstanceEntry : EntryBase { public object Instance { get; set; } }
    public abstract class WizardPageBase {
        public abstract string Description { get; }
        protected void RaiseCanExecuteChanged(System.Linq.Expressions.Expression<Action> commandMethodExpression) {
            DevExpress.Mvvm.POCO.POCOViewModelExtensions.RaiseCanExecuteChanged(this, System.Linq.Expressions.Expression.Lambda<Action<WizardPageBase>>(commandMethodExpression.Body, System.Linq.Expressions.Expression.Parameter(typeof(WizardPageBase), "x")));
        }
    }
    // Makes POCO view models through ViewModelSource, so that views get their notifying properties and commands.
    public class ViewModelSourceIntegrityContainer : DevExpress.Utils.IoC.IntegrityContainer {
        protected override object CreateInstance(Type type, object[] arguments) {
            bool poco = type.IsDefined(typeof(DevExpress.Mvvm.DataAnnotations.POCOViewModelAttribute), true);
            return base.CreateInstance(poco ? DevExpress.Mvvm.POCO.POCOTypeBuilder.GetType(type) : type, arguments);
        }
    }
    public class DataSourceWizardCustomizationModel {
        public DataSourceWizardCustomizationModel(IDataSourceModel model, Type startPage) { Model = model; StartPage = startPage; }
        public IDataSourceModel Model { get; set; }
        public Type StartPage { get; set; }
    }
    public interface IDataSourceWizardCustomizationService {
        void CustomizeDataSourceWizard(DataSourceWizardCustomizationModel customization, ViewModelSourceIntegrityContainer container);
        bool TryCreateDataSource(IDataSourceModel model, out object dataSource, out string dataMember);
    }
    public abstract class WizardUIPageFactory<TModel> {
        public object Container { get; set; }
        public virtual IWizardPage<TModel> GetPage(Type pageType) { return (IWizardPage<TModel>)((DevExpress.Utils.IoC.IntegrityContainer)Container).Resolve(pageType); }
    }
    public abstract class DataSourceWizardControlBase : Control {
        public static readonly DependencyProperty StartPageProperty = DependencyProperty.Register("StartPage", typeof(Type), typeof(DataSourceWizardControlBase), new PropertyMetadata(null));
        public static readonly DependencyProperty ServicesRegistryProperty = DependencyProperty.Register("ServicesRegistry", typeof(IEnumerable<EntryBase>), typeof(DataSourceWizardControlBase), new PropertyMetadata(null));
        public static readonly DependencyProperty DataSourceWizardSettingsProperty = DependencyProperty.Register("DataSourceWizardSettings", typeof(DataSourceWizardSettings), typeof(DataSourceWizardControlBase), new PropertyMetadata(null));
        public Type StartPage { get { return (Type)GetValue(StartPageProperty); } set { SetValue(StartPageProperty, value); } }
        public IEnumerable<EntryBase> ServicesRegistry { get { return (IEnumerable<EntryBase>)GetValue(ServicesRegistryProperty); } set { SetValue(ServicesRegistryProperty, value); } }
        public DataSourceWizardSettings DataSourceWizardSettings { get { return (DataSourceWizardSettings)GetValue(DataSourceWizardSettingsProperty); } set { SetValue(DataSourceWizardSettingsProperty, value); } }
        static readonly DependencyPropertyKey CurrentPagePropertyKey = DependencyProperty.RegisterReadOnly("CurrentPage", typeof(object), typeof(DataSourceWizardControlBase), new PropertyMetadata(null));
        public static readonly DependencyProperty CurrentPageProperty = CurrentPagePropertyKey.DependencyProperty;
        static readonly DependencyPropertyKey ErrorMessagePropertyKey = DependencyProperty.RegisterReadOnly("ErrorMessage", typeof(string), typeof(DataSourceWizardControlBase), new PropertyMetadata(null));
        public static readonly DependencyProperty ErrorMessageProperty = ErrorMessagePropertyKey.DependencyProperty;
        // The content (view) of the page shown, and the last error a page reported.
        public object CurrentPage { get { return GetValue(CurrentPageProperty); } }
        public string ErrorMessage { get { return (string)GetValue(ErrorMessageProperty); } }
        public DelegateCommand BackCommand { get; private set; }
        public DelegateCommand NextCommand { get; private set; }
        public DelegateCommand FinishCommand { get; private set; }
        public bool IsCompleted { get; private set; }
        Wizard<IDataSourceModel> wizard;
        protected DataSourceWizardControlBase() {
            BackCommand = new DelegateCommand(() => wizard.MoveBack(), () => wizard != null && wizard.CanMoveBack);
            NextCommand = new DelegateCommand(() => { RunStep(wizard.MoveNext); }, () => wizard != null && wizard.CanMoveNext);
            FinishCommand = new DelegateCommand(Finish, () => wizard != null && !IsCompleted && wizard.CanFinish);
            Loaded += (s, e) => { if(wizard == null) StartWizard(); };
        }
        // Registers the wizard's services and pages, makes its model and shows the start page.
        protected void StartWizard() {
            var container = new ViewModelSourceIntegrityContainer();
            RegisterDependencies(container);
            var factory = CreateWizardPageFactory();
            if(factory == null || StartPage == null)
                return;
            factory.Container = container;
            // The registry's customization service may fill the model and choose another start page.
            var customization = new DataSourceWizardCustomizationModel(DataSourceModelBase ?? CreateDefaultWizardModel(), StartPage);
            DevExpress.Xpf.DataAccess.DataSourceWizard.Native.EntryExtensions.GetInstance<IDataSourceWizardCustomizationService>(ServicesRegistry)?.CustomizeDataSourceWizard(customization, container);
            wizard = new Wizard<IDataSourceModel>(customization.Model, factory.GetPage);
            var subscribed = new HashSet<IWizardPage<IDataSourceModel>>();
            wizard.CurrentPageChanged += (s, e) => {
                if(subscribed.Add(wizard.CurrentPage)) {
                    wizard.CurrentPage.Changed += (sender, args) => UpdateCommands();
                    wizard.CurrentPage.Error += (sender, args) => SetValue(ErrorMessagePropertyKey, args.Message);
                }
                SetValue(ErrorMessagePropertyKey, null);
                SetValue(CurrentPagePropertyKey, wizard.CurrentPage.PageContent);
                UpdateCommands();
            };
            wizard.Start(customization.StartPage);
        }
        delegate bool Step(out string errorMessage);
        bool RunStep(Step step) {
            string errorMessage;
            bool done = step(out errorMessage);
            if(!done)
                SetValue(ErrorMessagePropertyKey, errorMessage);
            UpdateCommands();
            return done;
        }
        void Finish() {
            if(!IsCompleted && RunStep(wizard.Finish)) {
                IsCompleted = true;
                object dataSource; string dataMember;
                DevExpress.Xpf.DataAccess.DataSourceWizard.Native.EntryExtensions.GetInstance<IDataSourceWizardCustomizationService>(ServicesRegistry)?.TryCreateDataSource(wizard.Model, out dataSource, out dataMember);
                OnWizardCompleted(wizard);
                UpdateCommands();
            }
        }
        void UpdateCommands() {
            BackCommand.RaiseCanExecuteChanged();
            NextCommand.RaiseCanExecuteChanged();
            FinishCommand.RaiseCanExecuteChanged();
        }
        protected abstract IDataSourceModel CreateDefaultWizardModel();
        protected virtual IDataSourceModel DataSourceModelBase { get { return null; } }
        protected virtual void OnWizardCompleted(Wizard<IDataSourceModel> wizard) { }
        protected virtual void RegisterDependencies(ViewModelSourceIntegrityContainer container) {
            container.RegisterType<DevExpress.XtraReports.Wizards.Views.IChooseDataSourcePageView, ChooseDataSourcePageView>();
        }
        protected abstract WizardUIPageFactory<IDataSourceModel> CreateWizardPageFactory();
    }
    // The data source wizard: its pages made by the container, over the model it is given (a new one without).
    public class DataSourceWizardControl : DataSourceWizardControlBase {
        public static readonly DependencyProperty DataSourceModelProperty = DependencyProperty.Register("DataSourceModel", typeof(IDataSourceModel), typeof(DataSourceWizardControl), new PropertyMetadata(null));
        public IDataSourceModel DataSourceModel { get { return (IDataSourceModel)GetValue(DataSourceModelProperty); } set { SetValue(DataSourceModelProperty, value); } }
        protected override IDataSourceModel DataSourceModelBase { get { return DataSourceModel; } }
        protected override IDataSourceModel CreateDefaultWizardModel() { return new DataSourceModel(); }
        protected override WizardUIPageFactory<IDataSourceModel> CreateWizardPageFactory() { return new PageFactory(); }
        class PageFactory : WizardUIPageFactory<IDataSourceModel> { }
    }
    /// <summary>
    /// With no override, this selector falls back on WPF's base SelectTemplate, which gives null
    /// for every page. The library's selector chooses a template for each wizard page.
    /// </summary>
    public class DataSourceWizardPageTemplateSelector : DataTemplateSelector { }
    // The plain data source page: a provider, a connection string, a table of the database connected to and, for a multi-query wizard, relations between its tables.
    public class ChooseDataSourcePageView : BindableBase, DevExpress.XtraReports.Wizards.Views.IChooseDataSourcePageView {
        string provider = "SQLite", connectionString, table;
        IEnumerable<string> tables = new string[0];
        IEnumerable<DevExpress.XtraReports.Wizards.Views.RelationChoice> relations = new DevExpress.XtraReports.Wizards.Views.RelationChoice[0];
        public ChooseDataSourcePageView() { ConnectCommand = new DelegateCommand(() => ConnectClicked?.Invoke(this, EventArgs.Empty)); }
        public string Description { get { return "Connect to a database and choose the table or view the report shows."; } }
        public string Provider { get { return provider; } set { SetProperty(ref provider, value, "Provider"); } }
        public string ConnectionString { get { return connectionString; } set { SetProperty(ref connectionString, value, "ConnectionString"); } }
        public IEnumerable<string> Tables { get { return tables; } set { SetProperty(ref tables, value, "Tables"); } }
        public string Table { get { return table; } set { SetProperty(ref table, value, "Table", () => TableChanged?.Invoke(this, EventArgs.Empty)); } }
        public IEnumerable<DevExpress.XtraReports.Wizards.Views.RelationChoice> Relations { get { return relations; } set { SetProperty(ref relations, value, "Relations"); } }
        public DelegateCommand ConnectCommand { get; private set; }
        public event EventHandler ConnectClicked;
        public event EventHandler TableChanged;
    }
    public class ParameterViewModel : BindableBase, IParameter {
        protected ParameterViewModel(IParameter parameter, IEnumerable<IParameter> owner) { Parameter = parameter; Owner = owner; }
        public IParameter Parameter { get; private set; }
        public IEnumerable<IParameter> Owner { get; private set; }
        public string Name { get { return Parameter.Name; } set { Parameter.Name = value; } }
        public Type Type { get { return Parameter.Type; } set { Parameter.Type = value; } }
        public object Value { get { return Parameter.Value; } set { Parameter.Value = value; } }
        public static ParameterViewModel Create(IParameter parameter, IEnumerable<IParameter> owner) { return new ParameterViewModel(parameter, owner); }
    }
}
namespace DevExpress.Xpf.DataAccess.DataSourceWizard.Native {
    public static class EntryExtensions {
        public static T GetInstance<T>(this IEnumerable<DevExpress.Xpf.DataAccess.DataSourceWizard.EntryBase> entries) where T : class {
            if(entries == null) return null;
            return entries.OfType<DevExpress.Xpf.DataAccess.DataSourceWizard.InstanceEntry>().Select(x => x.Instance).OfType<T>().FirstOrDefault();
        }
    }
}
namespace DevExpress.Xpf.DataAccess.Native {
    public interface IDataSourceWizardExtensions { void AddNewDataSource(object dataSource); }
    public static class ParametersHelper {
        public static object GetDefaultValue(Type type) { return type != null && type.IsValueType ? Activator.CreateInstance(type) : null; }
    }
    public class FieldsPresenterTemplateSelector : DataTemplateSelector {
        protected DataTemplate GetTemplateByKey(DependencyObject container, DevExpress.Xpf.DataAccess.Native.Editors.DocumentationControlTemplateKeys key) { return (container as FrameworkElement)?.TryFindResource(key) as DataTemplate; }
    }
    public class ConnectionExceptionHandler : DevExpress.Xpf.DataAccess.WaitForm.ExceptionHandler {
        public ConnectionExceptionHandler(Action<Action<IMessageBoxService>> doWithMessageBoxService) : base(doWithMessageBoxService) { }
    }
    public class LoaderExceptionHandler : DevExpress.Xpf.DataAccess.WaitForm.ExceptionHandler {
        public LoaderExceptionHandler(Action<Action<IMessageBoxService>> doWithMessageBoxService) : base(doWithMessageBoxService) { }
    }
}
namespace DevExpress.Xpf.DataAccess.WaitForm {
    using DevExpress.DataAccess.Wizard.Services;
    public class WaitFormActivator : IWaitFormActivator {
        readonly Action<Action<ISplashScreenService>> doWithSplashScreenService;
        public WaitFormActivator(Action<Action<ISplashScreenService>> doWithSplashScreenService) { this.doWithSplashScreenService = doWithSplashScreenService; }
        public void ShowWaitForm() { doWithSplashScreenService?.Invoke(x => x.ShowSplashScreen()); }
        public void CloseWaitForm() { doWithSplashScreenService?.Invoke(x => x.HideSplashScreen()); }
    }
    public class ExceptionHandler : IExceptionHandler {
        readonly Action<Action<IMessageBoxService>> doWithMessageBoxService;
        public ExceptionHandler(Action<Action<IMessageBoxService>> doWithMessageBoxService, string caption = null) { this.doWithMessageBoxService = doWithMessageBoxService; Caption = caption; }
        public string Caption { get; private set; }
        public void HandleException(Exception exception) { doWithMessageBoxService?.Invoke(x => x.ShowMessage(exception.Message, Caption ?? string.Empty, MessageButton.OK, MessageIcon.Error)); }
    }
}
namespace DevExpress.Xpf.DataAccess.Native {
    using DevExpress.DataAccess.Native.Sql.QueryBuilder;
    using DevExpress.DataAccess.Sql;
    using DevExpress.DataAccess.Wizard.Services;
    public class FiltersView {
        protected FiltersView(Action<FiltersView> onApply, IParameterService parameterService) { OnApply = onApply; ParameterService = parameterService; }
        public Action<FiltersView> OnApply { get; private set; }
        public IParameterService ParameterService { get; private set; }
        public string FilterString { get; set; }
        public object AdditionalProperties { get; set; }
        public List<QueryParameter> ExistingParameters { get; } = new List<QueryParameter>();
        public event EventHandler<ParameterCreatedEventArgs> ParameterCreated;
        public static FiltersView Create(Action<FiltersView> onApply, IParameterService parameterService) { return new FiltersView(onApply, parameterService); }
        public void SetExistingParameters(IEnumerable<QueryParameter> parameters) { ExistingParameters.Clear(); if(parameters != null) ExistingParameters.AddRange(parameters); }
    }
}
namespace DevExpress.Xpf.DataAccess.Native.Editors {
    using System.Windows.Input;
    using DevExpress.Xpf.Editors;
    using DevExpress.Xpo.DB;
    public static class ExpressionEditorContextHelper {
        public const string FieldDescriptionPrefix = "{0}";
        public static DevExpress.Data.Controls.ExpressionEditor.ExpressionEditorContext GetContext(bool showFunctions, bool showOperators, bool isCondition) { return new DevExpress.Data.Controls.ExpressionEditor.ExpressionEditorContext(); }
    }
    public enum DocumentationControlTemplateKeys { FieldDocumentationTemplate, FunctionDocumentationTemplate }
    // A join condition between a column of the left table and one of the right; it offers the columns of the
    // tables it was made with.
    public class JoinEditorItem : DevExpress.Mvvm.BindableBase {
        string leftTable, leftColumn, rightTable, rightColumn;
        internal IDictionary<string, DBTable> Tables { get; set; }
        public string LeftTable { get { return leftTable; } set { SetProperty(ref leftTable, value, "LeftTable", () => RaisePropertyChanged("LeftColumns")); } }
        public string LeftColumn { get { return leftColumn; } set { SetProperty(ref leftColumn, value, "LeftColumn"); } }
        public string RightTable { get { return rightTable; } set { SetProperty(ref rightTable, value, "RightTable", () => RaisePropertyChanged("RightColumns")); } }
        public string RightColumn { get { return rightColumn; } set { SetProperty(ref rightColumn, value, "RightColumn"); } }
        public bool IsDeletable { get; set; }
        public IEnumerable<string> LeftColumns { get { return GetColumns(LeftTable); } }
        public IEnumerable<string> RightColumns { get { return GetColumns(RightTable); } }
        IEnumerable<string> GetColumns(string table) {
            DBTable dbTable;
            return table != null && Tables != null && Tables.TryGetValue(table, out dbTable) ? dbTable.Columns.Select(x => x.Name).ToArray() : new string[0];
        }
    }
    public class ConditionMenuItem<T> {
        public ConditionMenuItem(string caption, T value, ICommand command) { Caption = caption; Value = value; Command = command; }
        public string Caption { get; private set; }
        public T Value { get; private set; }
        public ICommand Command { get; private set; }
    }
    public static class ConditionControlHelper {
        public static JoinEditorItem CreateEmptyCondition(IDictionary<string, DBTable> tables, bool isDeletable) { return new JoinEditorItem { Tables = tables, IsDeletable = isDeletable }; }
        public static void Setup(JoinEditorItem item, string leftTable, string rightTable) { item.LeftTable = leftTable; item.RightTable = rightTable; }
        public static IEnumerable<ConditionMenuItem<T>> GetContextMenuItems<T>(string[] captions, T[] values, Action<T> action) {
            return captions.Select((caption, i) => new ConditionMenuItem<T>(caption, values[i], new DevExpress.Mvvm.DelegateCommand<T>(action)));
        }
    }
    public abstract class FilterStringUITypeEditorBase : Control {
        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register("EditValue", typeof(string), typeof(FilterStringUITypeEditorBase), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty SelectedParameterProperty = DependencyProperty.Register("SelectedParameter", typeof(DevExpress.XtraReports.Parameters.Parameter), typeof(FilterStringUITypeEditorBase), new PropertyMetadata(null));
        public static readonly DependencyProperty UseCascadeParametersProperty = DependencyProperty.Register("UseCascadeParameters", typeof(bool), typeof(FilterStringUITypeEditorBase), new PropertyMetadata(false));
        public static readonly DependencyProperty ShowOperandTypeIconProperty = DependencyProperty.Register("ShowOperandTypeIcon", typeof(bool), typeof(FilterStringUITypeEditorBase), new PropertyMetadata(false));
        public static readonly DependencyProperty ShowGroupCommandsIconProperty = DependencyProperty.Register("ShowGroupCommandsIcon", typeof(bool), typeof(FilterStringUITypeEditorBase), new PropertyMetadata(false));
        public static readonly DependencyProperty ObjectTypeProperty = DependencyProperty.Register("ObjectType", typeof(Type), typeof(FilterStringUITypeEditorBase), new PropertyMetadata(null));
        public string EditValue { get { return (string)GetValue(EditValueProperty); } set { SetValue(EditValueProperty, value); } }
        public DevExpress.XtraReports.Parameters.Parameter SelectedParameter { get { return (DevExpress.XtraReports.Parameters.Parameter)GetValue(SelectedParameterProperty); } set { SetValue(SelectedParameterProperty, value); } }
        public bool UseCascadeParameters { get { return (bool)GetValue(UseCascadeParametersProperty); } set { SetValue(UseCascadeParametersProperty, value); } }
        public bool ShowOperandTypeIcon { get { return (bool)GetValue(ShowOperandTypeIconProperty); } set { SetValue(ShowOperandTypeIconProperty, value); } }
        public bool ShowGroupCommandsIcon { get { return (bool)GetValue(ShowGroupCommandsIconProperty); } set { SetValue(ShowGroupCommandsIconProperty, value); } }
        public Type ObjectType { get { return (Type)GetValue(ObjectTypeProperty); } set { SetValue(ObjectTypeProperty, value); } }
        protected List<IBoundProperty> PropertyList { get; } = new List<IBoundProperty>();
        protected void ValidateAndSet() { }
    }
    public class Stub { }
    public class QueryBuilderFilterStringEditor : FilterStringUITypeEditorBase {
        public static readonly DependencyProperty FiltersViewProperty = DependencyProperty.Register("FiltersView", typeof(DevExpress.Xpf.DataAccess.Native.FiltersView), typeof(QueryBuilderFilterStringEditor), new PropertyMetadata(null));
        public static readonly DependencyProperty AdditionalPropertiesProperty = DependencyProperty.Register("AdditionalProperties", typeof(object), typeof(QueryBuilderFilterStringEditor), new PropertyMetadata(null));
        public static readonly DependencyProperty ParameterServiceProperty = DependencyProperty.Register("ParameterService", typeof(DevExpress.DataAccess.Wizard.Services.IParameterService), typeof(QueryBuilderFilterStringEditor), new PropertyMetadata(null));
        public DevExpress.Xpf.DataAccess.Native.FiltersView FiltersView { get { return (DevExpress.Xpf.DataAccess.Native.FiltersView)GetValue(FiltersViewProperty); } set { SetValue(FiltersViewProperty, value); } }
        public object AdditionalProperties { get { return GetValue(AdditionalPropertiesProperty); } set { SetValue(AdditionalPropertiesProperty, value); } }
        public DevExpress.DataAccess.Wizard.Services.IParameterService ParameterService { get { return (DevExpress.DataAccess.Wizard.Services.IParameterService)GetValue(ParameterServiceProperty); } set { SetValue(ParameterServiceProperty, value); } }
        // Apply hands the filter edited (the edit value) to the filter view.
        public QueryBuilderFilterStringEditor() { ApplyFilterCommand = new DevExpress.Mvvm.DelegateCommand(() => { if(FiltersView == null) return; FiltersView.FilterString = EditValue; FiltersView.OnApply(FiltersView); }); }
        public ICommand ApplyFilterCommand { get; protected set; }
    }
}
