/*
 * Hosts a report wizard in a WPF control and turns the wizard's result into an XtraReport.
 * ReportWizardControl gets the starting model from ReportCreationController and registers the
 * wizard's page views and client services into a container. When the wizard completes, it asks the
 * same controller to build the report and assigns the result to Report. ReportWizardPageFactory
 * resolves pages from the container and wraps pages typed for XtraReportModel, so the base wizard,
 * which works with IDataSourceModel, can drive them. ReportCreationController keeps the report
 * provider, the service entries and the original report's effective data source between building
 * the model and building the report, so Initialize must run before its other calls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Utils.IoC;
using DevExpress.Data.WizardFramework;
using DevExpress.Data.Browsing;
using DevExpress.DataAccess.Wizard;
using DevExpress.DataAccess.Wizard.Model;
using DevExpress.DataAccess.Wizard.Services;
using DevExpress.DataAccess.Native.Data;
using DevExpress.DataAccess.UI.Wizard;
using DevExpress.Xpf.DataAccess.DataSourceWizard;
using DevExpress.Xpf.DataAccess.DataSourceWizard.Native;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Native;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Wizards;
using DevExpress.XtraReports.Wizards.Presenters;
using DevExpress.XtraReports.Wizards.Views;
using DevExpress.XtraReports.Native;
using DevExpress.XtraReports.Native.Data;
using DevExpress.XtraReports.Serialization;
using DevExpress.Xpo.DB;
namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard {
	public class ReportWizardControl : DataSourceWizardControlBase {
		public static readonly DependencyProperty ReportProperty;
		public static readonly DependencyProperty ReportStorageProperty;
		public static readonly DependencyProperty ReportWizardModelProperty;
		/// <summary>
		/// Report binds two-way by default, so the report built at completion flows back to a bound
		/// source; the wizard starts on the page for choosing the report type.
		/// </summary>
		static ReportWizardControl() {
			DependencyPropertyRegistrator<ReportWizardControl>.New()
				.Register((ReportWizardControl x) => x.Report, out ReportProperty, (XtraReport)null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
				.Register((ReportWizardControl x) => x.ReportStorage, out ReportStorageProperty, (IReportStorage)null, null)
				.OverrideMetadata(StartPageProperty, typeof(ChooseReportTypePage<XtraReportModel>), null);
		}
		public XtraReport Report { get { return (XtraReport)GetValue(ReportProperty); } set { SetValue(ReportProperty, value); } }
		public IReportStorage ReportStorage { get { return (IReportStorage)GetValue(ReportStorageProperty); } set { SetValue(ReportStorageProperty, value); } }
		XtraReportModel reportModel;
		readonly ReportCreationController creationController = new ReportCreationController();
		public ReportWizardControl() {
			DefaultStyleKey = typeof(ReportWizardControl);
		}
		protected sealed override IDataSourceModel CreateDefaultWizardModel() {
			return CreateDefaultReportWizardModel();
		}
		/// <summary>
		/// Reinitializes the shared controller from the current Report, ServicesRegistry and
		/// ReportStorage on every call, so the report provider and cached data source match these
		/// values before a fresh model is built.
		/// </summary>
		XtraReportModel CreateDefaultReportWizardModel() {
			creationController.Initialize(Report, ServicesRegistry, ReportStorage);
			return creationController.CreateReportModel();
		}
		/// <summary>
		/// The wizard's result model must be an XtraReportModel; any other type makes the cast
		/// throw.
		/// </summary>
		protected sealed override void OnWizardCompleted(Wizard<IDataSourceModel> wizard) {
			OnWizardCompleted((XtraReportModel)wizard.GetResultModel());
		}
		public override void OnApplyTemplate() {
			base.OnApplyTemplate();
		}
		/// <summary>
		/// The built report replaces the control's Report, and through the default two-way binding
		/// it reaches the bound source.
		/// </summary>
		void OnWizardCompleted(XtraReportModel xtraReportModel) {
			Report = creationController.BuildReport(xtraReportModel, ReportStorage);
		}
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		protected sealed override void RegisterDependencies(ViewModelSourceIntegrityContainer container) {
			RegisterReportWizardDependencies(container);
		}
		protected virtual void RegisterReportWizardDependencies(ViewModelSourceIntegrityContainer container) {
			// Base registrations go first, and the steps below add report-specific ones to the
			// same container.
			base.RegisterDependencies(container);
			// The model must be created before CreateClient, because creating it initializes the
			// controller whose ReportProvider the client's parameter service wraps.
			reportModel = CreateDefaultReportWizardModel();
			XtraReportWizardClient<XtraReportModel> client = CreateClient();
			client.RegisterDependencies(container);
			ReportWizardPageFactory<XtraReportModel>.RegisterViews(container);
			// A customization service may replace both the start page and the model; a null model
			// from it leaves the created one in place.
			var wizardCustomizationService = ServicesRegistry.GetWizardCustomizationService();
			if(wizardCustomizationService != null) {
				var model = new ReportWizardCustomizationModel(reportModel, StartPage);
				wizardCustomizationService.CustomizeReportWizard(model, container);
				StartPage = model.StartPage;
				var newModel = model.Model;
				newModel.Do(x => reportModel = x);
			}
		}
		/// <summary>
		/// Stays null until RegisterReportWizardDependencies has run.
		/// </summary>
		protected override IDataSourceModel DataSourceModelBase { get { return reportModel; } }
		XtraReportWizardClient<XtraReportModel> CreateClient() {
			var provider = new ReportWizardParameterService(creationController.ReportProvider);
			// Defaults are written back to DataSourceWizardSettings, so later calls reuse them:
			// custom SQL off and several queries allowed. Settings supplied from outside are used
			// unchanged.
			if (DataSourceWizardSettings == null) {
				var settings = new DataSourceWizardSettings();
				settings.SqlWizardSettings.EnableCustomSql = false;
				settings.SqlWizardSettings.MultiQueryWizard = true;
				DataSourceWizardSettings = settings;
			}
			return XtraReportWizardClientHelper.CreateClient<XtraReportModel>(DataSourceWizardSettings, provider);
		}
		protected override WizardUIPageFactory<IDataSourceModel> CreateWizardPageFactory() {
			return ReportWizardPageFactory<XtraReportModel>.Create();
		}
	}
}
namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard {
	/// <summary>
	/// Serves wizard pages written for a report model to a wizard that works with IDataSourceModel.
	/// </summary>
	class ReportWizardPageFactory<TModel> : WizardUIPageFactory<TModel>
		where TModel : XtraReportModel, new() {
		public static WizardUIPageFactory<IDataSourceModel> Create() {
			return new ProxyWizardUIPageFactory(new ReportWizardPageFactory<TModel>());
		}
		protected ReportWizardPageFactory() {
		}
		/// <summary>
		/// The wizard's pages show these views: each page view interface is served by its page here.
		/// </summary>
		public static void RegisterViews(IntegrityContainer container) {
			container.RegisterType<IChooseReportTypePageView, Pages.ChooseReportTypePage>();
			container.RegisterType<ISelectColumnsPageView, Pages.SelectColumnsPage>();
			container.RegisterType<IAddGroupingLevelPageView, Pages.AddGroupingLevelPage>();
			container.RegisterType<IChooseSummaryOptionsPageView, Pages.ChooseSummaryOptionsPage>();
			container.RegisterType<IChooseReportLayoutPageView, Pages.ChooseReportLayoutPage>();
			container.RegisterType<IChooseReportStylePageView, Pages.ChooseReportStylePage>();
			container.RegisterType<ISetReportTitlePageView, Pages.SetReportTitlePage>();
			container.RegisterType<IMasterDetailSelectDataMembersPageView, Pages.MasterDetailSelectDataMembersPage>();
			container.RegisterType<IMasterDetailAddGroupingLevelPageView, Pages.MasterDetailAddGroupingLevelPage>();
			container.RegisterType<IMasterDetailChooseSummaryOptionsPageView, Pages.MasterDetailChooseSummaryOptionsPage>();
		}
		class ProxyWizardUIPageFactory : WizardUIPageFactory<IDataSourceModel> {
			readonly WizardUIPageFactory<TModel> factory;
			public ProxyWizardUIPageFactory(WizardUIPageFactory<TModel> factory) {
				this.factory = factory;
			}
			/// <summary>
			/// Pages that already take IDataSourceModel are returned as they are; any other page is
			/// wrapped.
			/// </summary>
			public override IWizardPage<IDataSourceModel> GetPage(Type pageType) {
				var page = ((IntegrityContainer)Container).Resolve(pageType);
				if(page is IWizardPage<IDataSourceModel>) {
					return (IWizardPage<IDataSourceModel>)page;
				}
				// WizardPageProxy is nested in a generic class, so its open type has two
				// parameters: TModel is filled with XtraReportModel and TPage with the page's
				// runtime type. If that type does not implement IWizardPage<XtraReportModel>, the
				// constraint makes MakeGenericType throw.
				var type = typeof(WizardPageProxy<>).MakeGenericType(typeof(XtraReportModel), page.GetType());
				return (IWizardPage<IDataSourceModel>)Activator.CreateInstance(type, page);
			}
		}
		class WizardPageProxy<TPage> : IWizardPage<IDataSourceModel>
			where TPage : IWizardPage<XtraReportModel> { 
			readonly IWizardPage<XtraReportModel> page;
			public WizardPageProxy(IWizardPage<XtraReportModel> page) {
				this.page = page;
			}
			public bool FinishEnabled {
				get { return page.FinishEnabled; }
			}
			public IDataSourceModel Model {
				get { return page.Model; }
				// A model that is not an XtraReportModel reaches the page as null.
				set { page.Model = value as XtraReportModel; }
			}
			public bool MoveNextEnabled {
				get { return page.MoveNextEnabled; }
			}
			public object PageContent {
				get { return page.PageContent; }
			}
			public event EventHandler Changed {
				add { page.Changed += value; }
				remove { page.Changed -= value; }
			}
			public event EventHandler<WizardPageErrorEventArgs> Error {
				add { page.Error += value; }
				remove { page.Error -= value; }
			}
			public void Begin() {
				page.Begin();
			}
			public void Commit() {
				page.Commit();
			}
			public Type GetNextPageType() {
				return page.GetNextPageType();
			}
			public bool Validate(out string errorMessage) {
				return page.Validate(out errorMessage);
			}
		}
	}
}
namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard {
	/// <summary>
	/// Holds the state shared between building the wizard's starting model and building the final
	/// report from the finished model.
	/// </summary>
	class ReportCreationController {
		public IWizardReportProvider ReportProvider { get; private set; }
		IEnumerable<EntryBase> services;
		object effectiveDataSource;
		/// <summary>
		/// The provider wraps the original report and its storage. The effective data source is
		/// read once here and reused by CreateReportModel and BuildReport.
		/// </summary>
		public void Initialize(XtraReport originalReport, IEnumerable<EntryBase> services, IReportStorage reportStorage = null) {
			ReportProvider = new WizardReportProvider(originalReport, reportStorage);
			this.services = services;
			effectiveDataSource = originalReport.With(x => x.GetEffectiveDataSource());
		}
		public XtraReport BuildReport(XtraReportModel reportModel, IReportStorage reportStorage = null) {
			XtraReport newReport;
			var wizardCustomizationService = services.GetWizardCustomizationService();
			// A customization service that returns true together with a non-null report replaces
			// the whole default build path.
			if(wizardCustomizationService != null && wizardCustomizationService.TryCreateReport(reportModel, out newReport) && newReport != null) {
				return newReport;
			}
			newReport = ReportProvider.NewReport;
			// A report that is not an opened one is cleared only when the chosen type is not
			// Empty; an opened report has its components destroyed whatever the type.
			if(!newReport.IsOpenedReport() && reportModel.ReportType != ReportType.Empty)
				newReport.ClearContent();
			else if(newReport.IsOpenedReport())
				newReport.DestroyComponents();
			object effectiveDataSource = null;
			string effectiveDataMember = null;
			// An Empty report gets no data source or member. For other types, the original
			// report's data source and data member are reused when present, and a new data source
			// is created from the model only when the original had none.
			if(reportModel.ReportType != ReportType.Empty) {
				if(this.effectiveDataSource != null) {
					effectiveDataSource = this.effectiveDataSource;
					effectiveDataMember = ReportProvider.OriginalReport.DataMember;
				} else
					CreateDataSource(reportModel, out effectiveDataSource, out effectiveDataMember);
			}
			new ReportBuilder(effectiveDataSource, effectiveDataMember).Build(newReport, reportModel);
			return newReport;
		}
		/// <summary>
		/// The data schema is filled only when the original report had a data source, so the wizard
		/// pages can show its columns.
		/// </summary>
		public XtraReportModel CreateReportModel() {
			var model = new XtraReportModel();
			if(effectiveDataSource != null) {
				model.DataSchema = CreateDataSchema(effectiveDataSource, ReportProvider.OriginalReport.DataMember);
			}
			return model;
		}
		/// <summary>
		/// The customization service gets the first chance. When it is missing or declines, any
		/// connection the model asks to keep is saved, and a component is created by the registered
		/// creator or a default DataComponentCreator. The model must implement
		/// IDataComponentModelWithConnection, or the cast throws.
		/// </summary>
		void CreateDataSource(IDataSourceModel dataSourceModel, out object dataSource, out string dataMember) {
			var wizardCustomizationService = services.GetWizardCustomizationService();
			if(wizardCustomizationService == null || !wizardCustomizationService.TryCreateDataSource(dataSourceModel, out dataSource, out dataMember)) {
				var connectionStorageService = services.With(x => x.GetInstance<IConnectionStorageService>());
				DataComponentCreator.SaveConnectionIfShould((IDataComponentModelWithConnection)dataSourceModel, connectionStorageService);
				var dataComponentFactory = services.GetDataComponentCreator() ?? new DataComponentCreator();
				var component = dataComponentFactory.CreateDataComponent(dataSourceModel);
				// The component is named from its type name; with no component, dataSource and
				// dataMember stay null.
				component.Do(x => x.Name = XRNameCreationService.GetDefaultBaseName(x.GetType().Name));
				dataSource = component;
				dataMember = component.With(x => x.DataMember);
			}
		}
		/// <summary>
		/// Returns a view with no rows whose column descriptors describe the fields found at the
		/// given member of the data source, or null when there is no data source.
		/// </summary>
		static object CreateDataSchema(object dataSource, string dataMember) {
			if(dataSource == null)
				return null;
			PropertyDescriptor[] columns;
			using(XRDataContext context = new XRDataContext(null, true)) {
				// A list source that holds several lists, with no member chosen, has no single
				// list to describe, so the schema gets no columns.
				if(dataSource is IListSource && ((IListSource)dataSource).ContainsListCollection && String.IsNullOrEmpty(dataMember))
					columns = null;
				else
					columns = new DataContextUtils(context).GetDisplayedProperties(dataSource, dataMember, null);
			}
			DataView dataSchame = new DataView(new SelectStatementResultRow[0]);
			if(columns != null) {
				foreach(PropertyDescriptor prop in columns)
					dataSchame.ColumnDescriptors.Add(prop);
			}
			return dataSchame;
		}
	}
}
