/*
 * Turns a ValueBinding into a BindingData for editing and turns it back again. A binding whose
 * data source is a Parameter becomes the report's ParametersDataSource plus the parameter name.
 * Any other binding is paired with the effective data source of the chart that contains the owner
 * filter. ConvertBack reverses this: a parameter member becomes a binding to that parameter's
 * Value member.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;
using DevExpress.XtraReports.Native;
using DevExpress.XtraReports.Native.Parameters;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.PropertyConverters {
	internal class ValueBindingPropertyConverter : TypeConverter, IXRPropertyConverter {
		/// <summary>
		/// ConvertBack gives every parameter binding it builds this member.
		/// </summary>
		const string parameterValueMember = "Value";
		public Type PropertyType {
			get { return typeof(ValueBinding); }
		}
		public Type VirtualPropertyType {
			get { return typeof(BindingData); }
		}
		public object Convert(object value, object owner) {
			XRDataFilter filter = owner as XRDataFilter;
			if (value == null)
				return null;
			ValueBinding binding = value as ValueBinding;
			Parameter parameter = binding.DataSource as Parameter;
			if (parameter != null) {
				// The report is reached through the parameter's site, so the parameter must be
				// sited in a designer host whose root component is an XtraReport.
				IReportDesignerHost designerHost = ((Parameter)binding.DataSource).Site.GetService(typeof(IReportDesignerHost)) as IReportDesignerHost;
				XtraReport report = designerHost.RootComponent as XtraReport;
				return new BindingData(report.ParametersDataSource, parameter.Name);
			}
			// When no chart encloses the filter, the result is null and no editable binding is
			// shown.
			XRChart chart = (XRChart)CommonUtils.FindChartContainer(filter);
			if (chart == null)
				return null;
			return new BindingData(((IDataContainer)chart).GetEffectiveDataSource(), binding.DataMember);
		}
		public object ConvertBack(object value, object owner) {
			BindingData bindingData = value as BindingData;
			if (bindingData == null)
				return null;
			ParametersDataSource parameters = bindingData.Source as ParametersDataSource;
			// For a source other than ParametersDataSource, only the member name is kept and the
			// binding's data source is left null.
			if (parameters == null) {
				return new ValueBinding(null, bindingData.Member);
			}
			else {
				// Here the member holds a parameter name; the parameter is looked up by that name
				// and the binding targets its Value.
				return new ValueBinding(ParameterHelper.GetByName(parameters.Parameters, bindingData.Member), parameterValueMember);
			}
		}
	}
}
