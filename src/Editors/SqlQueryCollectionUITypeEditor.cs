/*
 * Hosts the report designer's editor for the queries of a SqlDataSource: a grid lists the queries,
 * new ones are added and existing ones edited through a data source wizard dialog, and the data
 * source's result schema and relations follow query names. OnReportModelChanged sets the data
 * source and parameter service that the other members depend on, so it must run before items are
 * added, edited or validated. Dialogs, wait forms and message boxes come from three service
 * templates registered as dependency properties. The wizard receives a SqlQueryEditorViewModel
 * built by CreateViewModel, either empty for a new query or filled from the selected one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;
using DevExpress.Data;
using DevExpress.Diagram.Core;
using static DevExpress.Diagram.Core.Native.EditCollectionHelper;
using DevExpress.Diagram.Core.Native.Geometry;
using DevExpress.Xpf.DataAccess.DataSourceWizard;
using DevExpress.Xpf.DataAccess.WaitForm;
using DevExpress.Xpf.Grid;
using DevExpress.Mvvm;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Mvvm.UI.Native;
using DevExpress.DataAccess.UI.Wizard;
using DevExpress.DataAccess.Wizard.Model;
using DevExpress.DataAccess.Wizard.Native;
using DevExpress.DataAccess.Wizard.Services;
using DevExpress.DataAccess.Native;
using DevExpress.DataAccess.Sql;
using DevExpress.DataAccess.Wizard.Presenters;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtension;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Native;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Layout.Core;
using DevExpress.Mvvm.Native;
using DevExpress.Utils;
using DevExpress.Utils.Native;
using DevExpress.Xpf.Diagram.DataAccess.Native.Base;
using DevExpress.Xpf.Diagram.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    /// <summary>
    /// The collection holds SqlQuery objects wrapped as diagram items; SelectionModelHelper unwraps
    /// the selected item back to its SqlQuery.
    /// </summary>
    public class SqlQueryCollectionUITypeEditor : ReportDesignerSingleSelectionCollectionEditor {
        public static readonly DependencyProperty DataSourceWizardServiceTemplateProperty;
        /// <summary>
        /// Filled in by the static constructor; DoWithDataSourceWizardService runs its action
        /// against the service built from DataSourceWizardServiceTemplate.
        /// </summary>
        static readonly Action<SqlQueryCollectionUITypeEditor, Action<IDialogService>> dataSourceWizardServiceAccessor;
        public static readonly DependencyProperty SplashScreenServiceTemplateProperty;
        static readonly Action<SqlQueryCollectionUITypeEditor, Action<ISplashScreenService>> splashScreenServiceAccessor;
        public static readonly DependencyProperty MessageBoxServiceTemplateProperty;
        static readonly Action<SqlQueryCollectionUITypeEditor, Action<IMessageBoxService>> messageBoxServiceAccessor;

        /// <summary>
        /// Shows wait forms through the splash screen service while connections open and schemas
        /// load.
        /// </summary>
        readonly IWaitFormActivator waitFormActivator;
        /// <summary>
        /// Reports failures through the message box service while connections open and schemas
        /// load.
        /// </summary>
        readonly IExceptionHandler exceptionHandler;

        /// <summary>
        /// Each registration yields both the public dependency property and the accessor that the
        /// matching DoWith method calls.
        /// </summary>
        static SqlQueryCollectionUITypeEditor() {
            var dependencyPropertyRegistrator =
                DependencyPropertyRegistrator<SqlQueryCollectionUITypeEditor>.New();
            dependencyPropertyRegistrator.RegisterServiceTemplateProperty((SqlQueryCollectionUITypeEditor d)
                => d.DataSourceWizardServiceTemplate, out DataSourceWizardServiceTemplateProperty, out dataSourceWizardServiceAccessor)
                    .RegisterServiceTemplateProperty((SqlQueryCollectionUITypeEditor d) =>
                        d.SplashScreenServiceTemplate, out SplashScreenServiceTemplateProperty, out splashScreenServiceAccessor)
                    .RegisterServiceTemplateProperty((SqlQueryCollectionUITypeEditor d) => d.MessageBoxServiceTemplate,
                        out MessageBoxServiceTemplateProperty, out messageBoxServiceAccessor)
                    .OverrideDefaultStyleKey();
        }

        public SqlQueryCollectionUITypeEditor() {
            waitFormActivator = new WaitFormActivator(DoWithSplashScreenService);
            exceptionHandler = new ExceptionHandler(DoWithMessageBoxService, null);
            // The handler detaches itself on first run, so the title lookup and connection check
            // happen once per editor instance.
            Loaded += SqlQueryCollectionUITypeEditor_Loaded;
            editQueryCommand = DelegateCommandFactory.Create(EditQuery);
            validateQueryNameCommand = DelegateCommandFactory.Create<GridCellValidationEventArgs>(ValidateQueryName);
        }

        public ICommand EditQueryCommand { get { return editQueryCommand; } }
        public ICommand ValidateQueryNameCommand { get { return validateQueryNameCommand; } }

        public override void OnApplyTemplate() {
            base.OnApplyTemplate();
            var gridControl = (GridControl)GetTemplateChild("gridControl");
            var gridController = (BaseGridController)gridControl.DataController;
            // The grid does not hold on to its focused row when data updates; ReplaceSelectedItem
            // sets SelectedItem itself after swapping a row.
            gridController.KeepFocusedRowOnUpdate = false;
        }

        void SqlQueryCollectionUITypeEditor_Loaded(object sender, RoutedEventArgs e) {
            Loaded -= SqlQueryCollectionUITypeEditor_Loaded;
            var style = (Style)FindResource(new ReportDesignerThemeKeyExtension { ResourceKey = ReportDesignerThemeKeys.DataSourceWizardDialogStyle });
            // Takes the wizard dialog title from the Window.Title setter of the themed style;
            // First throws if the style has no such setter.
            title = (string)style.With(x => x.Setters.OfType<Setter>().First(s => s.Property == Window.TitleProperty).Value);

            try {
                // Opens the connection as soon as the editor appears, so a connection error shows
                // up before the user starts working.
                ConnectionHelper.OpenConnection(dataSource.Connection, exceptionHandler, waitFormActivator,
                    null);
            } catch(Exception ex) {
                var service = Interaction.GetBehaviors(this).OfType<CurrentWindowService>().First();

                DoWithMessageBoxService(dialog =>
                    dialog.ShowMessage(ex.Message, "Error", MessageButton.OK, MessageIcon.Error));

                // After the error message, the hosting window is closed, so the editor is never
                // left open on a data source it cannot reach.
                service.ActualWindow.Close();
            }
        }

        protected void DoWithDataSourceWizardService(Action<IDialogService> action) {
            dataSourceWizardServiceAccessor(this, action);
        }

        public DataTemplate DataSourceWizardServiceTemplate {
            get { return (DataTemplate)GetValue(DataSourceWizardServiceTemplateProperty); }
            set { SetValue(DataSourceWizardServiceTemplateProperty, value); }
        }

        protected void DoWithSplashScreenService(Action<ISplashScreenService> action) {
            splashScreenServiceAccessor(this, action);
        }

        public DataTemplate SplashScreenServiceTemplate {
            get { return (DataTemplate)GetValue(SplashScreenServiceTemplateProperty); }
            set { SetValue(SplashScreenServiceTemplateProperty, value); }
        }

        protected void DoWithMessageBoxService(Action<IMessageBoxService> action) {
            messageBoxServiceAccessor(this, action);
        }

        public DataTemplate MessageBoxServiceTemplate {
            get { return (DataTemplate)GetValue(MessageBoxServiceTemplateProperty); }
            set { SetValue(MessageBoxServiceTemplateProperty, value); }
        }

        protected override void OnReportModelChanged(DependencyPropertyChangedEventArgs e) {
            base.OnReportModelChanged(e);

            if(ReportModel != null) {
                // The selected model is cast to SqlDataSource, so this editor only works while a
                // SQL data source is selected.
                dataSource = (SqlDataSource)ReportModel.SelectedModel.XRObject;
                reportDesignerParameterService = new ReportDesignerParameterService(ReportModel);
            } else {
                dataSource = null;
                reportDesignerParameterService = null;
            }
        }

        protected override void AddItem(object item) {
            // Only null is accepted; the query to add is built by the wizard dialog, not passed
            // in.
            if(item != null)
                throw new ArgumentException("Value should be null", "item");

            dataSource.OptionalReplaceService<IConnectionProviderService>(ReportModel.XRObject.PrintingSystem);
            // If there is no connection, or it fails to open, nothing is added and the wizard is
            // not shown.
            if(dataSource.Connection == null ||
                !ConnectionHelper.OpenConnection(dataSource.Connection, exceptionHandler, waitFormActivator, null))
                return;
            DoWithDataSourceWizardService(dialog => {
                var viewModel = CreateViewModel();
                if(dialog.ShowDialog(MessageButton.OKCancel, title, viewModel) == MessageResult.OK) {
                    var query = ((ISqlDataSourceModel)viewModel.DataSourceModel).Query;
                    // The wizard's query gets a name that does not clash with the queries already
                    // in the data source before it enters the collection.
                    query.Name = dataSource.Queries.GenerateUniqueName(query);
                    base.AddItem(query);
                }
            });
        }

        /// <summary>
        /// Items are created only through AddItem and the wizard, never by the generic collection
        /// editor.
        /// </summary>
        public override object CreateItem() {
            throw new NotSupportedException();
        }

        internal override void BeforeCommitAction() {
            base.BeforeCommitAction();

            // Refreshes the report's data sources first, then rebuilds the result schema so it
            // reflects the committed queries.
            ReportModel.UpdateDataSources();
            dataSource.RebuildResultSchema();
        }

        void EditQuery() {
            // Runs later on the dispatcher; the selection is read at that moment, and if it has
            // been cleared nothing happens.
            Dispatcher.BeginInvoke(new Action(() => {
                if(SelectedItem == null)
                    return;
                DoWithDataSourceWizardService(dialog => {
                var query = SelectionModelHelper<IDiagramItem, SqlQuery>.GetUnderlyingItem(SelectedItem);
                var viewModel = CreateViewModel(query);

                if(dialog.ShowDialog(MessageButton.OKCancel, title, viewModel) == MessageResult.OK) {
                    ISqlDataSourceModel sqlDataSourceModel = viewModel.DataSourceModel;
                    var newQuery = sqlDataSourceModel.Query;
                    // The edited query keeps the old name, so schema parts and relations keyed by
                    // that name stay valid.
                    newQuery.Name = query.Name;

                    ReplaceSelectedItem(newQuery);
                    // Replaces the schema part stored under that name with the schema the wizard
                    // produced for the new query.
                    dataSource.SetResultSchemaPart(newQuery.Name, sqlDataSourceModel.DataSchema);
                }
            });
            }));
        }

        void ValidateQueryName(GridCellValidationEventArgs args) {
            var query = SelectionModelHelper<IDiagramItem, SqlQuery>.GetUnderlyingItem(SelectedItem);
            var oldQueryName = query.Name;
            var newQueryName = (string)args.Value;

            // The comparison is ordinal, so a case-only change such as "Query1" to "query1" still
            // renames.
            if(string.Equals(oldQueryName, newQueryName, StringComparison.Ordinal))
                return;

            // Renames the schema part and the relations that refer to the query; the query's own
            // Name is left to the grid edit.
            dataSource.RenameResultSchemaPart(oldQueryName, newQueryName);
            dataSource.UpdateRelations(oldQueryName, newQueryName);
        }

        /// <summary>
        /// With no query the model describes a new query; otherwise the schema is loaded for the
        /// given query and it is shown for editing.
        /// </summary>
        SqlQueryEditorViewModel CreateViewModel(SqlQuery query = null) {
            IDataSourceModel model = new DataSourceModel();
            var sqlModel = (ISqlDataSourceModel)model;
            sqlModel.ConnectionName = dataSource.ConnectionName;
            sqlModel.DataConnection = dataSource.Connection;
            sqlModel.DataSchema = DBSchemaLoader.Load(dataSource, query, waitFormActivator, exceptionHandler);
            sqlModel.Query = query;

            // The wizard customization service is left out of the services handed to the wizard.
            var servicesRegistry =
                ReportDesigner.GetDesigner(ReportModel).With(x => x.ServicesRegistry)
                                                       .ExcludeWizardCustomizationService();

            // When no designer is found for the report model, default settings are used with
            // custom SQL turned off.
            var dataSourceWizardSettings =
                ReportDesigner.GetDesigner(ReportModel).Return(x => x.DataSourceWizardSettings, () => new DataSourceWizardSettings
                {
                    SqlWizardSettings =
                    {
                        EnableCustomSql = false
                    }
                });

            return new SqlQueryEditorViewModel(reportDesignerParameterService, servicesRegistry, dataSourceWizardSettings, model);
        }

        void ReplaceSelectedItem(SqlQuery item) {
            var standaloneCollectionModel =
                (StandaloneCollectionModel<IDiagramItem, XRSqlQueryCollection, SqlQuery>)
                EditableCollectionModel;
            // For a selection at index 2, the row at 2 is removed, the new query is inserted at 2,
            // and the item now at 2 becomes selected, so position and selection are kept.
            var index = standaloneCollectionModel.IndexOf(SelectedItem);
            standaloneCollectionModel.RemoveAt(index);
            standaloneCollectionModel.Insert(index, item);
            SelectedItem = standaloneCollectionModel.ElementAt(index);
        }

        ReportDesignerParameterService reportDesignerParameterService;
        /// <summary>
        /// Wizard dialog title, null until the Loaded handler reads it from the theme.
        /// </summary>
        string title;
        SqlDataSource dataSource;
        readonly ICommand editQueryCommand;
        readonly ICommand validateQueryNameCommand;
    }

    /// <summary>
    /// Carries what the wizard dialog needs; all four inputs must be non-null or the constructor
    /// throws.
    /// </summary>
    public class SqlQueryEditorViewModel : ImmutableObject {
        public SqlQueryEditorViewModel(IParameterService parameterService, IEnumerable<EntryBase> servicesRegistry, DataSourceWizardSettings dataSourceWizardSettings, IDataSourceModel dataSourceModel) {
            Guard.ArgumentNotNull(parameterService, "parameterService");
            Guard.ArgumentNotNull(servicesRegistry, "servicesRegistry");
            Guard.ArgumentNotNull(dataSourceWizardSettings, "dataSourceWizardSettings");
            Guard.ArgumentNotNull(dataSourceModel, "dataSourceModel");

            ParameterService = parameterService;
            ServicesRegistry = servicesRegistry;
            DataSourceModel = dataSourceModel;
            DataSourceWizardSettings = dataSourceWizardSettings;
        }

        public IParameterService ParameterService { get; private set; }
        public IEnumerable<EntryBase> ServicesRegistry { get; private set; }
        public DataSourceWizardSettings DataSourceWizardSettings { get; private set; }
        /// <summary>
        /// Writable, unlike the other properties; after OK, AddItem and EditQuery read the
        /// resulting query and schema from it.
        /// </summary>
        public IDataSourceModel DataSourceModel { get; set; }
        /// <summary>
        /// Makes the wizard open directly at the query configuration page.
        /// </summary>
        public Type StartPage {
            get { return typeof(ConfigureQueryPage<IDataSourceModel>); }
        }
    }
}
