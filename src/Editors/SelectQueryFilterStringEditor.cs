/*
 * Edits a SQL query's row filter in a dialog. Once loaded, the control checks and opens the
 * query's data source connection, loads the schema of the query's tables, and builds a filter view
 * over them. It then binds its edit value, view and parameter service to that view. New query
 * parameters and the final filter string are recorded in one transaction, held by a helper that is
 * created whenever the report model is set. When the hosting window closes, a dialog result of
 * true applies and commits that transaction, and any other result rolls it back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using DevExpress.DataAccess.Native.Sql.QueryBuilder;
using DevExpress.DataAccess.Native.Sql;
using DevExpress.DataAccess.Sql;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Utils;
using DevExpress.Xpf.DataAccess.Native.Editors;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.Design;
using DevExpress.Mvvm.UI.Interactivity;
using System.Windows.Threading;
using DevExpress.Data.Utils;
using DevExpress.DataAccess.Sql.DataApi;
using DevExpress.DataAccess.Wizard;
using DevExpress.DataAccess.Wizard.Native;
using DevExpress.DataAccess.Wizard.Services;
using DevExpress.DataAccess.Wizard.Views;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.DataAccess.Native;
using DevExpress.Xpf.DataAccess.WaitForm;
using DevExpress.Mvvm;
using DevExpress.XtraPrinting.Native;
using DevExpress.Xpo.DB;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class SelectQueryFilterStringEditor : QueryBuilderFilterStringEditor {

        public static readonly DependencyProperty ReportModelProperty;
        public static readonly DependencyProperty SelectQueryProperty;
        public static readonly DependencyProperty MessageBoxServiceTemplateProperty;
        /// <summary>
        /// Set by the registration in the static constructor. DoWithMessageBoxService calls it to
        /// run an action against the message box service tied to MessageBoxServiceTemplate.
        /// </summary>
        static readonly Action<SelectQueryFilterStringEditor, Action<IMessageBoxService>> messageBoxServiceAccessor;
        public static readonly DependencyProperty SplashScreenServiceTemplateProperty;
        static readonly Action<SelectQueryFilterStringEditor, Action<ISplashScreenService>> splashScreenServiceAccessor;

        /// <summary>
        /// Only ReportModel gets a change callback, because the execute helper depends on the
        /// report's diagram.
        /// </summary>
        static SelectQueryFilterStringEditor() {
            DependencyPropertyRegistrator<SelectQueryFilterStringEditor>.New()
                .Register(d => d.ReportModel, out ReportModelProperty, null,
                d => d.OnReportModelChanged())
                .Register(d => d.SelectQuery, out SelectQueryProperty, null)
                .RegisterServiceTemplateProperty(d => d.MessageBoxServiceTemplate, out MessageBoxServiceTemplateProperty,
                    out messageBoxServiceAccessor)
                .RegisterServiceTemplateProperty(d => d.SplashScreenServiceTemplate, out SplashScreenServiceTemplateProperty,
                    out splashScreenServiceAccessor)
                .OverrideDefaultStyleKey();
        }

        /// <summary>
        /// Null until ReportModel is set. Its Transaction collects parameter insertions and the
        /// filter change until CommitChanges commits it or rolls it back, so GetParameterService,
        /// OnParameterCreated and Save all need a report model first.
        /// </summary>
        private WrappedExecuteHelper executeHelper;
        private IParameterService parameterService;
        /// <summary>
        /// Attached as a behavior in OnApplyTemplate. It gives access to the hosting window, which
        /// is used both to close the dialog on failure and to read DialogResult.
        /// </summary>
        private readonly CurrentWindowService currentWindowService;

        public SelectQueryFilterStringEditor() {
            currentWindowService = new CurrentWindowService();
            // Setup waits for Loaded because it needs the hosting window and the service
            // templates.
            Loaded += OnLoaded;
        }

        /// <summary>
        /// Describes SelectQuery.FilterString through a proxy over the query itself, so Save can
        /// set it as an undoable property change. The group editor overrides it to target
        /// GroupFilterString.
        /// </summary>
        internal virtual PropertyDescriptor FilterStringPropertyDescriptor
        {
            get
            {
                return XRProxyPropertyDescriptor.Create(
                    PropertyDescriptorHelper.GetProperty<SelectQuery, string>(x => x.FilterString),
                    (SelectQuery x) => x);
            }
        }

        public XtraReportDiagramItem ReportModel {
            get { return (XtraReportDiagramItem)GetValue(ReportModelProperty); }
            set { SetValue(ReportModelProperty, value); }
        }

        void OnReportModelChanged() {
            if(ReportModel == null)
                return;
            // Each new report model replaces the helper, which drops any transaction the previous
            // helper held.
            executeHelper = ExecuteWithSelectionRestoreHelper.Create(ReportModel.Diagram, false);
        }

        public SelectQuery SelectQuery {
            get { return (SelectQuery)GetValue(SelectQueryProperty); }
            set { SetValue(SelectQueryProperty, value); }
        }

        protected void DoWithMessageBoxService(Action<IMessageBoxService> action) {
            messageBoxServiceAccessor(this, action);
        }

        public DataTemplate MessageBoxServiceTemplate {
            get { return (DataTemplate)GetValue(MessageBoxServiceTemplateProperty); }
            set { SetValue(MessageBoxServiceTemplateProperty, value); }
        }

        protected void DoWithSplashScreenService(Action<ISplashScreenService> action) {
            splashScreenServiceAccessor(this, action);
        }

        public DataTemplate SplashScreenServiceTemplate {
            get { return (DataTemplate)GetValue(SplashScreenServiceTemplateProperty); }
            set { SetValue(SplashScreenServiceTemplateProperty, value); }
        }

        public override void OnApplyTemplate() {
            base.OnApplyTemplate();
            // Closing the window by any means runs CommitChanges, so every close ends in either a
            // save or a rollback.
            currentWindowService.ClosingCommand = DelegateCommandFactory.Create(CommitChanges);
            Interaction.GetBehaviors(this).Add(currentWindowService);
        }

        internal IParameterService GetParameterService()
        {
            // Created once and cached. The wrapper shares executeHelper's transaction, so
            // parameters added through it join the same undo unit. If ReportModel is null, With
            // yields null, nothing is cached, and the next call tries again.
            return parameterService ?? (parameterService = ReportModel.With(x => new ParameterServiceWrapper(x, executeHelper.Transaction)));
        }

        internal virtual FiltersView CreateFiltersView(DBSchema dbSchema)
        {
            // Tables and views are merged because a query may select from either.
            DBTable[] dbObjects = dbSchema.Tables.Union(dbSchema.Views).ToArray();
            // Keys are the query's aliases (ActualName), and values are the schema objects matched
            // by real Name with an ordinal comparison. For example, aliases o1 and o2 of table
            // Orders both map to the Orders DBTable. An unmatched name maps to null, and a
            // duplicate alias makes ToDictionary throw.
            Dictionary<string, DBTable> dbTables = SelectQuery.Tables.ToDictionary(x => x.ActualName,
                table => dbObjects.FirstOrDefault(x => string.Equals(x.Name, table.Name, StringComparison.Ordinal)));
            FilterModel filterModel = new FilterModel(SelectQuery.FilterString, SelectQuery.Parameters);
            var view = FiltersView.Create(x => { }, GetParameterService());
            // This handler is removed in CommitChanges.
            view.ParameterCreated += OnParameterCreated;
            var presenter = new FilterPresenter<FilterModel, FiltersView>(filterModel, view, SelectQuery, dbTables);
            presenter.InitView();
            view.SetExistingParameters(SelectQuery.Parameters);
            return view;
        }

        internal virtual string CoerceFilterString(string filterString)
        {
            return filterString;
        }

        void ConfigureEditor(XtraReportDiagramItem reportModel, SelectQuery query)
        {
            Guard.ArgumentNotNull(reportModel, "reportModel");
            Guard.ArgumentNotNull(query, "query");
            // The flag carries the outcome out of the callback, which cannot return from this
            // method.
            bool isValid = true;
            DoWithMessageBoxService(dialog =>
            {
                // A null result from ValidateConnection means the connection was rejected.
                if (SlqDataSourceConnectionValidator.ValidateConnection(SelectQuery.DataSource, dialog) == null) {
                    isValid = false;
                }
            });
            if (!isValid) {
                // Closing here stops setup before any schema or view is built, and the close also
                // runs CommitChanges.
                currentWindowService.ActualWindow.Close();
                return;
            }

            var activator = new WaitFormActivator(DoWithSplashScreenService);
            var handler = new ExceptionHandler(DoWithMessageBoxService, null);
            IDataConnectionParametersService connectionParametersService = SelectQuery.DataSource.GetService<IDataConnectionParametersService>();
            // The activator shows a wait form while the connection opens, and the handler reports
            // errors through the message box. A false result means the connection did not open.
            if (!ConnectionHelper.OpenConnection(SelectQuery.DataSource.Connection, handler, activator, connectionParametersService))
            {
                isValid = false;
            }

            if (!isValid) {
                currentWindowService.ActualWindow.Close();
                return;
            }
            var loader = new UIDataLoader(activator, handler);
            var schemaProviderEx = new DBSchemaProviderEx();
            DBSchemaProviderExFactory.GetIDBSchemaProviderEx(new DBSchemaProvider(), schemaProviderEx);
            // Only the tables the query uses are loaded, by real name, which matches the Name
            // lookup in CreateFiltersView.
            string[] tableNames = SelectQuery.Tables.Select(x => x.Name).ToArray();
            var schema = loader.LoadSchema(schemaProviderEx, SelectQuery.DataSource.Connection, tableNames);
            var filtersView = CreateFiltersView(schema);
            // SetCurrentValue changes the values without replacing any bindings set on these
            // properties.
            SetCurrentValue(EditValueProperty, filtersView.FilterString);
            SetCurrentValue(FiltersViewProperty, filtersView);
            SetCurrentValue(AdditionalPropertiesProperty, filtersView.AdditionalProperties);
            SetCurrentValue(ParameterServiceProperty, filtersView.ParameterService);
            SetCurrentValue(ObjectTypeProperty, typeof(Stub));
            SetCurrentValue(ShowGroupCommandsIconProperty, true);
        }

        void OnLoaded(object sender, RoutedEventArgs e) {
            // Unsubscribing makes setup run only once, even if the control is loaded again.
            Loaded -= OnLoaded;
            // Deferred through the dispatcher so the template is applied and the window service is
            // attached before setup shows dialogs or closes the window.
            Dispatcher.BeginInvoke(new Action(() => ConfigureEditor(ReportModel, SelectQuery)));
        }

        void OnParameterCreated(object sender, ParameterCreatedEventArgs e)
        {
            // Records the new parameter as an undoable insertion. The query is found by name
            // inside the data source's diagram item so that undo and redo resolve the live object.
            // The index is the current count, so with 2 parameters the new one goes to position 2.
            IAddRemoveActions actions = new AddRemoveActions();
            DiagramItemFinder dataSourceFinder = ReportModel.Factory.GetModel(SelectQuery.DataSource).GetFinder();
            CompositeFinder<IDiagramItem, IList<QueryParameter>> parametersFinder = new CompositeFinder<IDiagramItem, IList<QueryParameter>>(dataSourceFinder, 
                x => x.GetXRObject<SqlDataSource>().Queries[SelectQuery.Name].Parameters);
            actions.InsertItem(executeHelper.Transaction, parametersFinder, e.Parameter, SelectQuery.Parameters.Count);
        }

        void Save()
        {
            // Runs the apply command first, before EditValue is read.
            ApplyFilterCommand.Execute(null);
            DiagramItemFinder dataSourceFinder = ReportModel.Factory.GetModel(SelectQuery.DataSource).GetFinder();
            Func<SelectQuery, IItemFinder<SelectQuery>> finderFactory = query => new CompositeFinder<IDiagramItem, SelectQuery>(dataSourceFinder, x => (SelectQuery)x.GetXRObject<SqlDataSource>().Queries[query.Name]);
            // The value goes through CoerceFilterString before it is stored, and it joins the
            // transaction that Commit closes on the next line.
            PropertyActions.SetProperty(executeHelper.Transaction, CoerceFilterString(EditValue), SelectQuery, FilterStringPropertyDescriptor, finderFactory);
            executeHelper.Commit();
        }

        void CommitChanges()
        {
            if (FiltersView != null)
                FiltersView.ParameterCreated -= OnParameterCreated;
            // Only a result of exactly true saves; false or null rolls back every change recorded
            // in the transaction, including inserted parameters.
            if (currentWindowService.ActualWindow.DialogResult == true)
            {
                Save();
            }
            else
            {
                executeHelper.Rollback();
            }
        }
    }
}
