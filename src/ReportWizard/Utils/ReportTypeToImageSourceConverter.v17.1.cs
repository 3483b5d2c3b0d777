/*
 * Maps a report type to the wizard image that illustrates it, looking the image up by a relative
 * path through ReportDesignerImageLoader. As a markup extension it returns itself, so XAML can use
 * it inline as a converter.
 */
using System;
using System.Windows.Data;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using System.Windows.Markup;
using DevExpress.XtraReports.Serialization;
using DevExpress.XtraReports.UserDesigner;
using DevExpress.XtraReports.Wizards;
namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Utils {
	public class ReportTypeToImageSourceConverter : MarkupExtension, IValueConverter {
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			var type = (ReportType)value;
			return ReportDesignerImageLoader.GetImageSource(GetImageUri(type));
		}
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			throw new System.NotSupportedException();
		}
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return this;
		}
		string GetImageUri(ReportType type) {
			switch(type) {
				case ReportType.DataBound:
					return "Wizard/DataboundReport";
				case ReportType.Label:
					return "Wizard/labelReport";
				case ReportType.Empty:
					return "Wizard/EmptyReport";
				default:
					// Only the three known report types have an image path; any other throws, and
					// ConvertBack is not supported.
					throw new InvalidOperationException();
			}
		}
	}
}
