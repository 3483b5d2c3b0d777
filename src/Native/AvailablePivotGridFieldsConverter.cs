/*
 * Converts a report to one flat list that holds the fields of every pivot grid control in it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Data;
using DevExpress.XtraCharts;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class AvailablePivotGridFieldsConverter : IValueConverter {
		#region IValueConverter
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			var report = value as XtraReport;
			// Any value that is not a report gives null; a report without pivot grids gives an
			// empty list.
			if(report == null)
				return null;
			var result = new List<PivotGridFieldBase>();
			// Fields are added grid by grid in AllControls order, and duplicates are not removed.
			foreach(var ctrl in report.AllControls<XRPivotGrid>()) {
				foreach(PivotGridFieldBase item in ctrl.Fields){
					result.Add(item);
				}
			}
			return result;
		}
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotSupportedException();
		}
		#endregion
	}
}
