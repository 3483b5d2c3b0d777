/*
 * Lists the parameter names of the report that a selected subreport points to. That report is
 * loaded through the designer's report storage and serializer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class AvailableSubreportParametersConverter : IMultiValueConverter {
		#region IMultiValueConverter Members
		public virtual object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// values[0] must be the ReportDesigner and values[1] the selection model; null or
			// unset inputs give null.
			if(values.Any(x => x == null || x == DependencyProperty.UnsetValue))
				return null;
			ReportDesigner designer = (ReportDesigner)values[0];
			IMultiModel multiModel = (IMultiModel)values[1];
			XRSubreportDiagramItem sri = UserDesigner.Editors.Native.DiagramItemPropertiesProviderHelper<XRSubreportDiagramItem, ParameterBinding>.GetMainComponent(multiModel);
			// A subreport without a ReportSourceUrl has no external report to read, so the result
			// is null.
			if(String.IsNullOrEmpty(sri.XRObject.ReportSourceUrl))
				return null;
			// The source report is loaded again on each conversion, and only the names of its
			// parameters are kept.
			var subreportXtraReport = designer.ReportStorage.LoadOrFail(sri.XRObject.ReportSourceUrl, designer.ReportSerializer);
			return subreportXtraReport.GetParameters().Select(p => p.Name).ToList();
		}
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotSupportedException();
		}
		#endregion
	}
}
