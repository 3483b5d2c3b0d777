/*
 * What the report wizard dialog works on: the report it starts from and, once the wizard
 * finishes, the report it built, plus the data source wizard settings, services and report
 * storage of the designer. The dialog's view is a ReportWizardControl bound to these.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using DevExpress.Mvvm;
using DevExpress.Xpf.DataAccess.DataSourceWizard;
using DevExpress.Xpf.Reports.UserDesigner.ReportWizard;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class ReportWizardViewModel : BindableBase {
		public ReportWizardViewModel(DataSourceWizardSettings dataSourceWizardSettings, IEnumerable<EntryBase> servicesRegistry, IReportStorage reportStorage) {
			DataSourceWizardSettings = dataSourceWizardSettings;
			ServicesRegistry = servicesRegistry;
			ReportStorage = reportStorage;
		}
		public DataSourceWizardSettings DataSourceWizardSettings { get; private set; }
		public IEnumerable<EntryBase> ServicesRegistry { get; private set; }
		public IReportStorage ReportStorage { get; private set; }
		XtraReport report;
		public XtraReport Report {
			get { return report; }
			set { SetProperty(ref report, value, "Report"); }
		}
		static DataTemplate viewTemplate;
		/// <summary>
		/// The wizard control writes the built report back into Report.
		/// </summary>
		public static DataTemplate ViewTemplate {
			get {
				if(viewTemplate == null) {
					var factory = new FrameworkElementFactory(typeof(ReportWizardControl));
					factory.SetBinding(ReportWizardControl.ReportProperty, new Binding("Report") { Mode = BindingMode.TwoWay });
					factory.SetBinding(ReportWizardControl.ReportStorageProperty, new Binding("ReportStorage"));
					factory.SetBinding(DataSourceWizardControlBase.ServicesRegistryProperty, new Binding("ServicesRegistry"));
					factory.SetBinding(DataSourceWizardControlBase.DataSourceWizardSettingsProperty, new Binding("DataSourceWizardSettings"));
					viewTemplate = new DataTemplate(typeof(ReportWizardViewModel)) { VisualTree = factory };
					viewTemplate.Seal();
				}
				return viewTemplate;
			}
		}
	}
}
