/*
 * Property-grid collection editors for the report designer. The query parameter editor wraps a
 * bound SQL query's parameters in view models, adds and removes them through its own commands,
 * previews query results with the edited list, and writes the list back into the base editor's
 * items before a commit. Setting SqlQuery fills Parameters and the data source, and a non-null
 * EditValue creates ParameterService; ShowPreview needs both. The three chart editors build a new
 * series title or secondary axis through the owning chart diagram item's ItemFactory.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Linq;
	using System.Text;
	using System.Windows.Controls;
	using DevExpress.Diagram.Core;
	using DevExpress.XtraCharts.Native;
	using DevExpress.Xpf.Diagram;
	using DevExpress.Xpf.Ribbon;
	using System.Windows;
	using DevExpress.XtraReports.Design;
	using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
	using DevExpress.Xpf.Reports.UserDesigner.Native;
	using DevExpress.Xpf.Diagram.Native;
	using DevExpress.Mvvm;
	using DevExpress.Data.Utils;
	#region Help Classes
	/// <summary>
	/// Works on its Parameters collection rather than the base editor's item list, so the base
	/// move, remove and selection overrides at the end are turned off or left empty.
	/// </summary>
	public class QueryParameterCollectionUITypeEditor : CollectionEditorBase {
		public static readonly DependencyProperty SqlQueryProperty;
		public static readonly DependencyProperty SelectedParameterProperty;
		public static readonly DependencyProperty ParametersProperty;
		static readonly DependencyPropertyKey ParametersPropertyKey;
		public static readonly DependencyProperty ParameterServiceProperty;
		static readonly DependencyPropertyKey ParameterServicePropertyKey;
		public static readonly DependencyProperty MessageBoxServiceTemplateProperty;
		public static readonly DependencyProperty IsFixedParametersProperty;
		static readonly DependencyPropertyKey IsFixedParametersPropertyKey;
		/// <summary>
		/// Passes the action to the accessor that the static constructor received when it
		/// registered MessageBoxServiceTemplate. ShowPreview hands this method to the exception
		/// handlers as a delegate.
		/// </summary>
		protected void DoWithMessageBoxService(Action<DevExpress.Mvvm.IMessageBoxService> action) {
			messageBoxServiceAccessor(this, action);
		}
		public System.Windows.DataTemplate MessageBoxServiceTemplate {
			get { return (System.Windows.DataTemplate)GetValue(MessageBoxServiceTemplateProperty); }
			set { SetValue(MessageBoxServiceTemplateProperty, value); }
		}
		public static readonly DependencyProperty SplashScreenServiceTemplateProperty;
		protected void DoWithSplashScreenService(Action<DevExpress.Mvvm.ISplashScreenService> action) {
			splashScreenServiceAccessor(this, action);
		}
		public System.Windows.DataTemplate SplashScreenServiceTemplate {
			get { return (System.Windows.DataTemplate)GetValue(SplashScreenServiceTemplateProperty); }
			set { SetValue(SplashScreenServiceTemplateProperty, value); }
		}
		public static readonly DependencyProperty PreviewDialogServiceTemplateProperty;
		protected void DoWithPreviewDialogService(Action<DevExpress.Mvvm.IDialogService> action) {
			previewDialogServiceAccessor(this, action);
		}
		public System.Windows.DataTemplate PreviewDialogServiceTemplate {
			get { return (System.Windows.DataTemplate)GetValue(PreviewDialogServiceTemplateProperty); }
			set { SetValue(PreviewDialogServiceTemplateProperty, value); }
		}
		/// <summary>
		/// Assigned once, as out arguments of the service-template registrations in the static
		/// constructor, and read by the matching DoWith methods.
		/// </summary>
		static readonly Action<QueryParameterCollectionUITypeEditor, Action<DevExpress.Mvvm.IMessageBoxService>> messageBoxServiceAccessor;
		static readonly Action<QueryParameterCollectionUITypeEditor, Action<DevExpress.Mvvm.ISplashScreenService>> splashScreenServiceAccessor;
		static readonly Action<QueryParameterCollectionUITypeEditor, Action<DevExpress.Mvvm.IDialogService>> previewDialogServiceAccessor;
		/// <summary>
		/// Taken from SqlQuery.DataSource in OnSqlQueryChanged. ShowPreview reads its Connection
		/// and a service from it, so a query must be set before a preview runs.
		/// </summary>
		DevExpress.DataAccess.Sql.SqlDataSource dataSource;
		readonly System.Windows.Input.ICommand showPreviewCommand;
		readonly System.Windows.Input.ICommand addParameterCommand;
		readonly System.Windows.Input.ICommand removeParameterCommand;
		/// <summary>
		/// Registers each dependency property in one chain. SqlQuery's change callback runs
		/// OnSqlQueryChanged, and the read-only properties keep their keys so that only the private
		/// setters can write them. The chain is passed through each service-template registration,
		/// and the last call overrides the default style key.
		/// </summary>
		static QueryParameterCollectionUITypeEditor() {
			var dependencyPropertyRegistrator = DevExpress.Mvvm.UI.Native.DependencyPropertyRegistrator<QueryParameterCollectionUITypeEditor>.New()
				.Register(d => d.SqlQuery, out SqlQueryProperty, (DevExpress.DataAccess.Sql.SqlQuery)null, d => { d.OnSqlQueryChanged(); })
				.Register(d => d.SelectedParameter, out SelectedParameterProperty, (DevExpress.Xpf.DataAccess.DataSourceWizard.ParameterViewModel)null)
				.RegisterReadOnly(d => d.Parameters, out ParametersPropertyKey, out ParametersProperty, (IEnumerable<DevExpress.Xpf.DataAccess.DataSourceWizard.ParameterViewModel>)null)
				.RegisterReadOnly(d => d.ParameterService, out ParameterServicePropertyKey, out ParameterServiceProperty, (DevExpress.DataAccess.Wizard.Services.IParameterService)null)
				.RegisterReadOnly(d => d.IsFixedParameters, out IsFixedParametersPropertyKey, out IsFixedParametersProperty, false);
			dependencyPropertyRegistrator = DevExpress.Mvvm.UI.Native.ServiceTemplatePropertyRegistrator.RegisterServiceTemplateProperty(dependencyPropertyRegistrator,
				d => d.MessageBoxServiceTemplate, out MessageBoxServiceTemplateProperty, out messageBoxServiceAccessor);
			dependencyPropertyRegistrator = DevExpress.Mvvm.UI.Native.ServiceTemplatePropertyRegistrator.RegisterServiceTemplateProperty(dependencyPropertyRegistrator,
				d => d.SplashScreenServiceTemplate, out SplashScreenServiceTemplateProperty, out splashScreenServiceAccessor);
			DevExpress.Mvvm.UI.Native.ServiceTemplatePropertyRegistrator.RegisterServiceTemplateProperty(dependencyPropertyRegistrator,
				d => d.PreviewDialogServiceTemplate, out PreviewDialogServiceTemplateProperty, out previewDialogServiceAccessor).OverrideDefaultStyleKey();
		}
		/// <summary>
		/// Each instance gets its own parameterless delegate commands bound to the private handlers
		/// below.
		/// </summary>
		public QueryParameterCollectionUITypeEditor() {
			showPreviewCommand = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(ShowPreview);
			addParameterCommand = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(AddParameter);
			removeParameterCommand = DevExpress.Mvvm.Native.DelegateCommandFactory.Create(RemoveParameter);
		}
		public System.Windows.Input.ICommand ShowPreviewCommand {
			get { return showPreviewCommand; }
		}
		public System.Windows.Input.ICommand AddParameterCommand {
			get { return addParameterCommand; }
		}
		public System.Windows.Input.ICommand RemoveParameterCommand {
			get { return removeParameterCommand; }
		}
		public DevExpress.DataAccess.Sql.SqlQuery SqlQuery {
			get { return (DevExpress.DataAccess.Sql.SqlQuery)GetValue(SqlQueryProperty); }
			set { SetValue(SqlQueryProperty, value); }
		}
		/// <summary>
		/// A null query returns early and leaves the previous Parameters and dataSource in place.
		/// Otherwise each query parameter is wrapped in a new QueryParameter built from it, so the
		/// view models work on new objects and not on the query's own entries.
		/// </summary>
		void OnSqlQueryChanged() {
			if(SqlQuery == null)
				return;
			dataSource = SqlQuery.DataSource;
			Parameters = new ObservableCollection<DevExpress.Xpf.DataAccess.DataSourceWizard.ParameterViewModel>(SqlQuery.Parameters.Select(x =>
				DevExpress.Xpf.DataAccess.DataSourceWizard.ParameterViewModel.Create(new DevExpress.DataAccess.Sql.QueryParameter(x), SqlQuery.Parameters)));
			// A stored procedure query sets IsFixedParameters to true, and any other query type
			// sets it to false. The flag is exposed for binding.
			IsFixedParameters = SqlQuery is DevExpress.DataAccess.Sql.StoredProcQuery;
		}
		public DevExpress.Xpf.DataAccess.DataSourceWizard.ParameterViewModel SelectedParameter {
			get { return (DevExpress.Xpf.DataAccess.DataSourceWizard.ParameterViewModel)GetValue(SelectedParameterProperty); }
			set { SetValue(SelectedParameterProperty, value); }
		}
		public ObservableCollection<DevExpress.Xpf.DataAccess.DataSourceWizard.ParameterViewModel> Parameters {
			get { return (ObservableCollection<DevExpress.Xpf.DataAccess.DataSourceWizard.ParameterViewModel>)GetValue(ParametersProperty); }
			private set { SetValue(ParametersPropertyKey, value); }
		}
		public DevExpress.DataAccess.Wizard.Services.IParameterService ParameterService {
			get { return (DevExpress.DataAccess.Wizard.Services.IParameterService)GetValue(ParameterServiceProperty); }
			private set { SetValue(ParameterServicePropertyKey, value); }
		}
		public bool IsFixedParameters {
			get { return (bool)GetValue(IsFixedParametersProperty); }
			private set { SetValue(IsFixedParametersPropertyKey, value); }
		}
		/// <summary>
		/// Needs a CurrentWindowService among this control's behaviors. First throws if no such
		/// behavior is attached.
		/// </summary>
		void CloseEditorWindow() {
			DevExpress.Mvvm.UI.Interactivity.Interaction.GetBehaviors(this).OfType<DevExpress.Mvvm.UI.CurrentWindowService>().First().ActualWindow.Close();
		}
		/// <summary>
		/// Builds a preview context from GetQuery, which uses the edited parameters rather than the
		/// stored ones, the data source's connection and connection-parameters service, and
		/// ParameterService's parameters. The wait form and the error handlers go through the
		/// splash-screen and message-box services. The dialog then shows the data loaded from that
		/// context, with an OK button and a localized title.
		/// </summary>
		void ShowPreview() {
			DoWithPreviewDialogService(dialog => {
				var previewContext = new DevExpress.DataAccess.Wizard.Native.PreviewContext(GetQuery(), dataSource.Connection, ParameterService.Parameters, dataSource.GetService<DevExpress.DataAccess.Native.Sql.IDataConnectionParametersService>(),
					DevExpress.DataAccess.Native.Sql.DBSchemaProviderExFactory.GetIDBSchemaProviderEx(null, new DevExpress.DataAccess.Sql.DBSchemaProviderEx()), new DevExpress.DataAccess.Wizard.Services.CustomQueryValidator(), new DevExpress.Xpf.DataAccess.WaitForm.WaitFormActivator(DoWithSplashScreenService), new DevExpress.Xpf.DataAccess.WaitForm.ExceptionHandler(DoWithMessageBoxService), new DevExpress.Xpf.DataAccess.Native.ConnectionExceptionHandler(DoWithMessageBoxService), new DevExpress.Xpf.DataAccess.Native.LoaderExceptionHandler(DoWithMessageBoxService));
				dialog.ShowDialog(DevExpress.Mvvm.MessageButton.OK, DevExpress.DataAccess.UI.Localization.DataAccessUILocalizer.GetString(DevExpress.DataAccess.UI.Localization.DataAccessUIStringId.PreviewResultTitle), DevExpress.DataAccess.Native.Sql.SqlQueryHelper.LoadPreviewData(previewContext));
			});
		}
		/// <summary>
		/// The name generator receives a predicate that reports whether a name is already used by a
		/// parameter in the list, so the result does not collide with existing names. The new
		/// parameter is an int with the helper's default value, and its view model is created
		/// against SqlQuery.Parameters, as in OnSqlQueryChanged. SqlQuery must therefore be
		/// non-null.
		/// </summary>
		void AddParameter() {
			string name = DevExpress.DataAccess.Native.Sql.ExternalParameterHelper.GenerateParameterName(parameterName => Parameters.Any(x => x.Name == parameterName));
			var parameter = new DevExpress.DataAccess.Sql.QueryParameter(name, typeof(int), DevExpress.Xpf.DataAccess.Native.ParametersHelper.GetDefaultValue(typeof(int)));
			Parameters.Add(DevExpress.Xpf.DataAccess.DataSourceWizard.ParameterViewModel.Create(parameter, SqlQuery.Parameters));
		}
		/// <summary>
		/// If SelectedParameter is null or not in the list, Remove returns false and the list stays
		/// unchanged.
		/// </summary>
		void RemoveParameter() {
			Parameters.Remove(SelectedParameter);
		}
		DevExpress.DataAccess.Sql.SqlQuery GetQuery() {
			if(SqlQuery == null)
				return null;
			var query = SqlQuery.Clone();
			query.Parameters.Clear();
			query.Parameters.AddRange(Parameters.Select(DevExpress.DataAccess.Sql.QueryParameter.FromIParameter));
			return query;
		}
		/// <summary>
		/// The collection owner is cast to DiagramItem, so any other owner type throws. The service
		/// is built from the root item of that item's diagram, and a null EditValue keeps the
		/// earlier service.
		/// </summary>
		protected override void OnEditValueChanged() {
			base.OnEditValueChanged();
			if(EditValue == null)
				return;
			ParameterService = new DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtension.ReportDesignerParameterService(XRDiagramItemBase.GetDiagram((DiagramItem)controller.GetCollectionOwner()).RootItem);
		}
		/// <summary>
		/// Clears the base items and adds back every view model converted to a QueryParameter. The
		/// committed collection then matches Parameters exactly, in the same order, including
		/// additions and removals.
		/// </summary>
		internal override void BeforeCommitAction() {
			base.BeforeCommitAction();
			RemoveAllItems();
			foreach(var parameter in Parameters) {
				AddItem(DevExpress.DataAccess.Sql.QueryParameter.FromIParameter(parameter));
			}
		}
		/// <summary>
		/// New parameters come only from AddParameter, so the base editor's item creation path
		/// throws.
		/// </summary>
		public override object CreateItem() {
			throw new NotSupportedException();
		}
		/// <summary>
		/// The base list's move-down, move-up and remove commands can never execute, and no base
		/// item counts as selected. MoveItems and SetSelected do nothing.
		/// </summary>
		protected override bool CanExecuteMoveDownCommand() {
			return false;
		}
		protected override bool CanExecuteMoveUpCommand() {
			return false;
		}
		protected override bool CanExecuteRemoveItemCommand() {
			return false;
		}
		protected override bool ItemIsSelected(object item) {
			return false;
		}
		protected override void MoveItems(bool moveDown) {
		}
		protected override void SetSelected(object item) {
		}
	}
	/// <summary>
	/// Makes the default style key point at this type, as the other chart editors below do.
	/// </summary>
	public class SeriesTitleCollectionUITypeEditor : DiagramItemCollectionUITypeEditor<ChartSeriesTitleDiagramItem> {
		static SeriesTitleCollectionUITypeEditor() {
			DevExpress.Mvvm.UI.Native.DependencyPropertyRegistrator<SeriesTitleCollectionUITypeEditor>.New()
				.OverrideDefaultStyleKey();
		}
		/// <summary>
		/// Looks up the chart diagram item that owns the edited collection and asks its ItemFactory
		/// to wrap a new SeriesTitle. The cast throws if the factory returns any other item type.
		/// </summary>
		public override object CreateItem() {
			XRChartDiagramItem owner = this.GetOwnerByType<XRChartDiagramItem>(controller.GetCollectionOwner());
			return (ChartSeriesTitleDiagramItem)owner.ItemFactory(new DevExpress.XtraCharts.SeriesTitle());
		}
	}
	public class SwiftPlotDiagramSecondaryAxisXCollectionUITypeEditor : DiagramItemCollectionUITypeEditor<ChartAxis2DDiagramItem<DevExpress.XtraCharts.SwiftPlotDiagramSecondaryAxisX>> {
		static SwiftPlotDiagramSecondaryAxisXCollectionUITypeEditor() {
			DevExpress.Mvvm.UI.Native.DependencyPropertyRegistrator<SwiftPlotDiagramSecondaryAxisXCollectionUITypeEditor>.New().OverrideDefaultStyleKey();
		}
		public override object CreateItem() {
			XRChartDiagramItem owner = this.GetOwnerByType<XRChartDiagramItem>(controller.GetCollectionOwner());
			// The name from GetDisplayPropertyName with the "Secondary AxisX " prefix is passed to
			// the new axis's constructor. The owning chart's factory then wraps the axis in a
			// diagram item of the editor's type.
			return (ChartAxis2DDiagramItem<DevExpress.XtraCharts.SwiftPlotDiagramSecondaryAxisX>)owner.ItemFactory(new DevExpress.XtraCharts.SwiftPlotDiagramSecondaryAxisX(GetDisplayPropertyName("Secondary AxisX ")));
		}
	}
	public class SwiftPlotDiagramSecondaryAxisYCollectionUITypeEditor : DiagramItemCollectionUITypeEditor<ChartAxis2DDiagramItem<DevExpress.XtraCharts.SwiftPlotDiagramSecondaryAxisY>> {
		static SwiftPlotDiagramSecondaryAxisYCollectionUITypeEditor() {
			DevExpress.Mvvm.UI.Native.DependencyPropertyRegistrator<SwiftPlotDiagramSecondaryAxisYCollectionUITypeEditor>.New().OverrideDefaultStyleKey();
		}
		public override object CreateItem() {
			XRChartDiagramItem owner = this.GetOwnerByType<XRChartDiagramItem>(controller.GetCollectionOwner());
			// The same as the X-axis editor, except that it uses the "Secondary AxisY " prefix and
			// creates a SwiftPlotDiagramSecondaryAxisY.
			return (ChartAxis2DDiagramItem<DevExpress.XtraCharts.SwiftPlotDiagramSecondaryAxisY>)owner.ItemFactory(new DevExpress.XtraCharts.SwiftPlotDiagramSecondaryAxisY(GetDisplayPropertyName("Secondary AxisY ")));
		}
	}
	#endregion
}
