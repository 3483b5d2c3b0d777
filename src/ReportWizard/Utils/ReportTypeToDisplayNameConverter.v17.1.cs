/*
 * Maps a report type to its localized caption for the wizard's report-type page. ProvideValue
 * returns the instance itself, so XAML can use it directly as a markup extension.
 */
using System;
using System.Windows.Data;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using System.Windows.Markup;
using DevExpress.XtraReports.Wizards;
namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Utils {
	class ReportTypeToDisplayNameConverter : MarkupExtension, IValueConverter {
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			switch((ReportType)value) {
				case ReportType.DataBound:
					return ReportDesignerStringId.ReportWizard_ChooseReportType_DataBound.GetString();
				case ReportType.Label:
					return ReportDesignerStringId.ReportWizard_ChooseReportType_Label.GetString();
				case ReportType.Empty:
					return ReportDesignerStringId.ReportWizard_ChooseReportType_Empty.GetString();
				default:
					// Any value other than the three known report types throws, so a new report
					// type needs its own case here.
					throw new InvalidOperationException();
			}
		}
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			throw new System.NotSupportedException();
		}
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return this;
		}
	}
}
