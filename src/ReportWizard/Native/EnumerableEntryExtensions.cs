/*
 * Extension methods over a sequence of service registration entries. Two of them look up a
 * registered wizard customization service or data component creator through GetInstance. The third
 * copies the registrations into a new observable collection that lacks the data source wizard
 * customization entry, so the input sequence is left unchanged.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.DataAccess.Wizard;
using DevExpress.Xpf.DataAccess.DataSourceWizard;
using DevExpress.Xpf.DataAccess.DataSourceWizard.Native;
using DevExpress.Xpf.DataAccess.Native.Wizard.Services.Customization;
namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Native {
    public static class EnumerableEntryExtensions {
        public static IWizardCustomizationService GetWizardCustomizationService(this IEnumerable<EntryBase> registrations) {
            return registrations.GetInstance<IWizardCustomizationService>();
        }
        public static DataComponentCreator GetDataComponentCreator(this IEnumerable<EntryBase> registrations) {
            return registrations.GetInstance<DataComponentCreator>();
        }
        internal static ObservableCollection<EntryBase> ExcludeWizardCustomizationService(this IEnumerable<EntryBase> servicesRegistry) {
            var result = new ObservableCollection<EntryBase>(servicesRegistry ?? Enumerable.Empty<EntryBase>());
            // Only the first entry whose service type is assignable to
            // IDataSourceWizardCustomizationService is removed, and any later matching entries
            // stay. A null registry yields an empty collection.
            var removeEntry = result.FirstOrDefault(x => typeof(IDataSourceWizardCustomizationService).IsAssignableFrom(x.ServiceType));
            if(removeEntry != null)
                result.Remove(removeEntry);
            return result;
        }
    }
}
