/*
 * Replaces the data source wizard's customization service with one that opens the wizard on the
 * query configuration page and passes the wizard model to callbacks supplied by the caller.
 * ReplaceCustomizationService copies a service registry, drops the first data source customization
 * entry, and adds an instance of this class. While the wizard runs, CustomizeDataSourceWizard sets
 * the start page and lets customizeModel adjust the model. When the wizard finishes,
 * TryCreateDataSource hands the model to onWizardFinished and returns false with null outputs, so
 * the edited model reaches the caller only through that callback.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using DevExpress.DataAccess.Wizard.Model;
    using DevExpress.DataAccess.Wizard.Presenters;
    using DevExpress.Mvvm.Native;
    using DevExpress.Utils;
    using DevExpress.Xpf.DataAccess.DataSourceWizard;
    using DevExpress.Xpf.Reports.UserDesigner.ReportWizard;
    using DevExpress.XtraReports.UI;
    using DevExpress.XtraReports.Wizards;

    class SqlQueryEditorWizardCustomizationService : IWizardCustomizationService, IDataSourceWizardCustomizationService {
        public static ObservableCollection<EntryBase> ReplaceCustomizationService(IEnumerable<EntryBase> servicesRegistry, Action<IDataSourceModel> customizeModel, Action<IDataSourceModel> onWizardFinished) {
            var services = new ObservableCollection<EntryBase>(servicesRegistry);
            // The search runs on the original registry, and only the first entry whose service
            // type is assignable to IDataSourceWizardCustomizationService is removed from the
            // copy; any later matches stay.
            var wizardCustomizationService = servicesRegistry.FirstOrDefault(x => typeof(IDataSourceWizardCustomizationService).IsAssignableFrom(x.ServiceType));
            if (wizardCustomizationService != null)
                services.Remove(wizardCustomizationService);
            var customizationService = new SqlQueryEditorWizardCustomizationService(typeof(ConfigureQueryPage<IDataSourceModel>), customizeModel, onWizardFinished);
            // The replacement is registered under IWizardCustomizationService, not under the data
            // source interface of the entry that was removed.
            services.Add(new InstanceEntry { ServiceType = typeof(IWizardCustomizationService), Instance = customizationService });
            return services;
        }

        private readonly Type startPage;
        private readonly Action<IDataSourceModel> customizeModel;
        private readonly Action<IDataSourceModel> onWizardFinished;

        public SqlQueryEditorWizardCustomizationService(Type startPage, Action<IDataSourceModel> customizeModel, Action<IDataSourceModel> onWizardFinished) {
            Guard.ArgumentNotNull(startPage, "startPage");
            // onWizardFinished is not checked here, because TryCreateDataSource skips the call
            // when it is null.
            Guard.ArgumentNotNull(customizeModel, "model");
            this.startPage = startPage;
            this.customizeModel = customizeModel;
            this.onWizardFinished = onWizardFinished;
        }
        void IDataSourceWizardCustomizationService.CustomizeDataSourceWizard(DataSourceWizardCustomizationModel customization, ViewModelSourceIntegrityContainer container) {
            customization.StartPage = this.startPage;
            this.customizeModel(customization.Model);
        }

        /// <summary>
        /// The report wizard is left as it is.
        /// </summary>
        void IWizardCustomizationService.CustomizeReportWizard(ReportWizardCustomizationModel customization, ViewModelSourceIntegrityContainer container) {
        }

        bool IWizardCustomizationService.TryCreateReport(XtraReportModel model, out XtraReport report) {
            report = null;
            return false;
        }

        bool IDataSourceWizardCustomizationService.TryCreateDataSource(IDataSourceModel model, out object dataSource, out string dataMember) {
            dataSource = null;
            dataMember = null;
            // MayBe.Do invokes the callback only when it is not null.
            MayBe.Do(this.onWizardFinished, x => x(model));
            return false;
        }
    }
}
