/*
 * Turns a document source into the report it stands for: a report stays itself, a report type is
 * created, and any other value is taken as a key of the report storage and loaded through it with
 * the serializer. Without a storage only reports and report types convert.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner {
	public class ReportDesignerDocumentSourceConverter : IValueConverter {
		public ReportDesignerDocumentSourceConverter() {
			ReportSerializer = new DefaultReportSerializer();
		}
		public IReportStorage ReportStorage { get; set; }
		public IReportSerializer ReportSerializer { get; set; }
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			if(value == null || value is XtraReport)
				return value;
			var type = value as Type;
			if(type != null)
				return typeof(XtraReport).IsAssignableFrom(type) ? Activator.CreateInstance(type) : null;
			return ReportStorage == null ? null : ReportStorage.LoadOrFail(value.ToString(), ReportSerializer);
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
}
