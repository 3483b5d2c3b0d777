/*
 * Edits one SqlQuery of a report's SQL data source by hosting the data source wizard inside this
 * control's template. Setup is deferred to the dispatcher. It first validates and opens the
 * query's connection, and closes the host window if either step fails. If both succeed, it opens a
 * diagram transaction and publishes parameter, service-registry and wizard-settings values for the
 * wizard, then builds the wizard from DataSourceWizardTemplate. When the wizard finishes, its
 * query replaces the original inside that transaction. Closing the window commits the transaction
 * when DialogResult is true and rolls it back otherwise.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Data.Filtering;
using DevExpress.Data.Utils;
using DevExpress.DataAccess.Native.Sql;
using DevExpress.DataAccess.Sql;
using DevExpress.DataAccess.UI.Wizard;
using DevExpress.DataAccess.Wizard.Model;
using DevExpress.DataAccess.Wizard.Native;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.DataAccess.Native;
using DevExpress.Xpf.DataAccess.WaitForm;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.DataAccess.Wizard.Services;
using DevExpress.Xpf.DataAccess.DataSourceWizard;
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	public class SqlQueryUITypeEditor:Control {
		public static readonly DependencyProperty ReportModelProperty;
		public static readonly DependencyProperty SqlQueryProperty;
		[
		EditorBrowsable(EditorBrowsableState.Never),
		Browsable(false)]
		public static readonly DependencyProperty DataSourceWizardTemplateProperty;
		public static readonly DependencyProperty ParameterServiceProperty;
		/// <summary>
		/// Read-only properties are written only through their private keys; the public
		/// DependencyProperty fields allow reading and binding only.
		/// </summary>
		static readonly DependencyPropertyKey ParameterServicePropertyKey;
		public static readonly DependencyProperty ServicesRegistryProperty;
		static readonly DependencyPropertyKey ServicesRegistryPropertyKey;
		public static readonly DependencyProperty DataSourceWizardSettingsProperty;
		static readonly DependencyPropertyKey DataSourceWizardSettingsPropertyKey;
		public static readonly DependencyProperty EditorProperty;
		static readonly DependencyPropertyKey EditorPropertyKey;
		public System.Windows.DataTemplate MessageBoxServiceTemplate { get { return (System.Windows.DataTemplate)GetValue(MessageBoxServiceTemplateProperty); } set { SetValue(MessageBoxServiceTemplateProperty, value); } }
		public static readonly System.Windows.DependencyProperty MessageBoxServiceTemplateProperty;
		/// <summary>
		/// Passes the action to the accessor created by the static constructor, which supplies a
		/// message box service built from MessageBoxServiceTemplate.
		/// </summary>
		protected void DoWithMessageBoxService(Action<IMessageBoxService> action) { messageBoxServiceAccessor(this, action); }
		static readonly Action<SqlQueryUITypeEditor, Action<DevExpress.Mvvm.IMessageBoxService>> messageBoxServiceAccessor;

		public System.Windows.DataTemplate SplashScreenServiceTemplate { get { return (System.Windows.DataTemplate)GetValue(SplashScreenServiceTemplateProperty); } set { SetValue(SplashScreenServiceTemplateProperty, value); } }
		public static readonly System.Windows.DependencyProperty SplashScreenServiceTemplateProperty;
		protected void DoWithSplashScreenService(Action<DevExpress.Mvvm.ISplashScreenService> action) { splashScreenServiceAccessor(this, action); }
		static readonly Action<SqlQueryUITypeEditor, Action<DevExpress.Mvvm.ISplashScreenService>> splashScreenServiceAccessor;
		/// <summary>
		/// Assigned only after the connection opens in ConfigureEditor; while it is null,
		/// CommitChanges does nothing.
		/// </summary>
		WrappedExecuteHelper executeHelper;
		ContentPresenter dataSourceWizardContentControl;
		readonly CurrentWindowService currentWindowService;
		/// <summary>
		/// Registers every dependency property. The splash screen template registration chains off
		/// the registrator returned by the message box registration, and then overrides the default
		/// style key.
		/// </summary>
		static SqlQueryUITypeEditor() {
			var registrator = DependencyPropertyRegistrator<SqlQueryUITypeEditor>.New();
			registrator.Register(d => d.ReportModel, out ReportModelProperty, (XtraReportDiagramItem)null);
			registrator.Register(d => d.SqlQuery, out SqlQueryProperty, (SqlQuery)null);
			registrator.Register(d => d.DataSourceWizardTemplate, out DataSourceWizardTemplateProperty, (DataTemplate)null);
			registrator.RegisterReadOnly(d => d.ParameterService, out ParameterServicePropertyKey, out ParameterServiceProperty, (IParameterService)null);
			registrator.RegisterReadOnly(d => d.ServicesRegistry, out ServicesRegistryPropertyKey, out ServicesRegistryProperty, (System.Collections.ObjectModel.ObservableCollection<EntryBase>)null);
			registrator.RegisterReadOnly(d => d.DataSourceWizardSettings, out DataSourceWizardSettingsPropertyKey, out DataSourceWizardSettingsProperty, (DataSourceWizardSettings)null);
			// Attached, read-only and inherited, so elements inside this control's visual tree
			// inherit the editor set in the constructor and can reach it through GetEditor.
			registrator.RegisterAttachedReadOnly((DependencyObject obj) => GetEditor(obj), out EditorPropertyKey, out EditorProperty, defaultValue: null, options: FrameworkPropertyMetadataOptions.Inherits);
			var serviceTemplatePropertyRegistrator = ServiceTemplatePropertyRegistrator.RegisterServiceTemplateProperty<SqlQueryUITypeEditor, IMessageBoxService>(registrator, d => d.MessageBoxServiceTemplate, out MessageBoxServiceTemplateProperty, out messageBoxServiceAccessor, null);
			ServiceTemplatePropertyRegistrator.RegisterServiceTemplateProperty<SqlQueryUITypeEditor, ISplashScreenService>(serviceTemplatePropertyRegistrator, d => d.SplashScreenServiceTemplate, out SplashScreenServiceTemplateProperty, out splashScreenServiceAccessor, null).OverrideDefaultStyleKey();
		}
		public SqlQueryUITypeEditor() {
			// Set on the control itself so the inherited value flows down to the template's
			// children.
			SetEditor(this, this);
			currentWindowService = new CurrentWindowService();
		}
		public static SqlQueryUITypeEditor GetEditor(DependencyObject obj) {
			return ((SqlQueryUITypeEditor)obj.GetValue(EditorProperty));
		}
		internal static void SetEditor(DependencyObject obj, SqlQueryUITypeEditor value) {
			obj.SetValue(EditorPropertyKey, value);
		}
		public XtraReportDiagramItem ReportModel {
			get { return (XtraReportDiagramItem)GetValue(ReportModelProperty); }
			set { SetValue(ReportModelProperty, value); }
		}
		public SqlQuery SqlQuery {
			get { return (SqlQuery)GetValue(SqlQueryProperty); }
			set { SetValue(SqlQueryProperty, value); }
		}
		public DataTemplate DataSourceWizardTemplate {
			get { return (DataTemplate)GetValue(DataSourceWizardTemplateProperty); }
			set { SetValue(DataSourceWizardTemplateProperty, value); }
		}
		public IParameterService ParameterService {
			get { return (IParameterService)GetValue(ParameterServiceProperty); }
			private set { SetValue(ParameterServicePropertyKey, value); }
		}
		public System.Collections.ObjectModel.ObservableCollection<EntryBase> ServicesRegistry {
			get { return (System.Collections.ObjectModel.ObservableCollection<EntryBase>)GetValue(ServicesRegistryProperty); }
			private set { SetValue(ServicesRegistryPropertyKey, value); }
		}
		public DataSourceWizardSettings DataSourceWizardSettings {
			get { return (DataSourceWizardSettings)GetValue(DataSourceWizardSettingsProperty); }
			private set { SetValue(DataSourceWizardSettingsPropertyKey, value); }
		}
		public SqlQueryUITypeEditor Editor {
			get { return (SqlQueryUITypeEditor)GetValue(EditorProperty); }
			private set { SetValue(EditorPropertyKey, value); }
		}
		public override void OnApplyTemplate() {
			base.OnApplyTemplate();
			// Whenever the hosting window closes, its closing command runs CommitChanges, which
			// decides between commit and rollback.
			currentWindowService.ClosingCommand = DelegateCommandFactory.Create(CommitChanges);
			Interaction.GetBehaviors(this).Add(currentWindowService);
			// ConfigureEditor assigns the created wizard to this presenter's Content, so the
			// template is expected to supply a ContentPresenter with this name.
			dataSourceWizardContentControl = (ContentPresenter)GetTemplateChild("PART_DataSourceWizardContentControl");
		}
		protected override void OnInitialized(EventArgs e) {
			base.OnInitialized(e);
			// Deferred through the dispatcher, so configuration runs after the current
			// initialization work has finished rather than inside it.
			Dispatcher.BeginInvoke(new Action(ConfigureEditor));
		}
		void ConfigureEditor() {
			// Without a report or a query there is nothing to edit: no transaction is opened and
			// the content stays empty.
			if(ReportModel == null || SqlQuery == null)
				return;
			bool isValid = true;
			// The validator reports problems through the message box service; a null result marks
			// the connection as invalid.
			DoWithMessageBoxService(dialog =>
				isValid = SlqDataSourceConnectionValidator.ValidateConnection(SqlQuery.DataSource, dialog) != null);
			var exceptionHandler = new ExceptionHandler(DoWithMessageBoxService);
			var waitFormActivator = new WaitFormActivator(DoWithSplashScreenService);
			if(!isValid) {
				// The window's closing command still runs here, but executeHelper is still null,
				// so CommitChanges returns without committing or rolling back.
				currentWindowService.ActualWindow.Close();
				return;
			}
			var connectionParametersService = SqlQuery.DataSource.GetService<IDataConnectionParametersService>();
			// Opening failures are reported through the exception handler while the wait form is
			// shown; a false result closes the window the same way as a failed validation.
			if(!ConnectionHelper.OpenConnection(SqlQuery.DataSource.Connection, exceptionHandler, waitFormActivator, connectionParametersService)) {
				isValid = false;
			}
			if(!isValid) {
				currentWindowService.ActualWindow.Close();
				return;
			}
			// Every later change is recorded in this one diagram transaction, including parameter
			// edits made through ParameterServiceWrapper and the query replacement in
			// OnWizardFinished, so all of them are committed or rolled back together.
			executeHelper = DevExpress.Diagram.Core.Native.ExecuteWithSelectionRestoreHelper.Create(ReportModel.Diagram, false, null, null);
			ParameterService = new ParameterServiceWrapper(ReportModel, executeHelper.Transaction);
			// Takes the designer's service registry and replaces its customization service, so the
			// wizard's model is prefilled by CustomizeModel and OnWizardFinished runs when the
			// wizard completes.
			ServicesRegistry = SqlQueryEditorWizardCustomizationService.ReplaceCustomizationService(
				ReportDesigner.GetDesigner(ReportModel).With(x => x.ServicesRegistry), CustomizeModel, OnWizardFinished);
			// When no designer is found, the wizard gets new settings with custom SQL disabled and
			// all data providers available.
			DataSourceWizardSettings = ReportDesigner.GetDesigner(ReportModel).
				Return(x => x.DataSourceWizardSettings, () => new DataSourceWizardSettings {
					SqlWizardSettings = { EnableCustomSql = false, AvailableDataProviders = SqlDataProviders.All }
		});
			// The wizard is created last, so it can see the services and settings assigned above.
			dataSourceWizardContentControl.Content =
				DevExpress.Xpf.Core.XamlTemplateHelper.CreateObjectFromTemplate<DataSourceWizardControl>(DataSourceWizardTemplate);
		}
		/// <summary>
		/// Prefills the wizard model with the query's existing connection name, connection, loaded
		/// schema and the query itself.
		/// </summary>
		void CustomizeModel(IDataSourceModel model) {
			var sqlDataSourceModel = (ISqlDataSourceModel)model;
			sqlDataSourceModel.ConnectionName = SqlQuery.DataSource.ConnectionName;
			sqlDataSourceModel.DataConnection = SqlQuery.DataSource.Connection;
			// Loads the schema under a wait form and reports any errors through a message box.
			sqlDataSourceModel.DataSchema = DBSchemaLoader.Load(SqlQuery.DataSource, SqlQuery, new WaitFormActivator(DoWithSplashScreenService), new ExceptionHandler(DoWithMessageBoxService));
			sqlDataSourceModel.Query = SqlQuery;
		}
		/// <summary>
		/// Swaps the original query for the wizard's result within the transaction. For example, if
		/// the original query named "Orders" sits at index 1 of three, the new query is renamed
		/// "Orders", the item at index 1 is removed, and the new query is inserted at index 1, so
		/// the order of the queries is unchanged.
		/// </summary>
		void OnWizardFinished(IDataSourceModel dataSourceModel) {
			var sqlDataSource = SqlQuery.DataSource;
			var sqlDataSourceViewModel = ReportModel.Factory.GetModel(sqlDataSource);
			IAddRemoveActions addRemoveActions = new AddRemoveActions();
			// Resolves the data source's Queries list from its diagram item, so the add and remove
			// actions are recorded in the transaction.
			var finder = new CompositeFinder<IDiagramItem, IList<SqlQuery>>(sqlDataSourceViewModel.GetFinder(), x => ((SqlDataSourceDiagramItem)x).XRObject.Queries);
			// The index and the name are read before the removal; afterwards, IndexOf would no
			// longer find the original query.
			var index = sqlDataSource.Queries.IndexOf(SqlQuery);
			var name = SqlQuery.Name;
			var sqlQuery = ((ISqlDataSourceModel)dataSourceModel).Query;
			sqlQuery.Name = name;
			addRemoveActions.RemoveItem(executeHelper.Transaction, finder, index);
			addRemoveActions.InsertItem(executeHelper.Transaction, finder, sqlQuery, index);
			// Stores the wizard's schema under the same name, so the result schema matches the
			// replacement query.
			sqlDataSource.SetResultSchemaPart(name, dataSourceModel.DataSchema);
		}
		void CommitChanges() {
			if(executeHelper == null)
				return;
			// DialogResult is a nullable bool; both null and false lead to a rollback, so closing
			// the window without confirming discards every change made by the wizard.
			if(currentWindowService.ActualWindow.DialogResult == true)
				executeHelper.Commit();
			else
				executeHelper.Rollback();
		}
	}
}
