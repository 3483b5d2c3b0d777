/*
 * Shows a parameter value unchanged. An edited value is converted to the owning parameter's Type
 * and MultiValue setting by ParameterValueProcessor before it is stored.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.PropertyConverters {
	public class ParameterValuePropertyConverter : TypeConverter, IXRPropertyConverter {
		public Type PropertyType { get { return typeof(object); } }
		public Type VirtualPropertyType { get { return typeof(object); } }
		public object Convert(object value, object owner) {
			return value;
		}
		public object ConvertBack(object value, object owner) {
			// The owner must be a ParameterDiagramItem, otherwise the cast throws.
			var diagramItem = (ParameterDiagramItem)owner;
			var parameter = diagramItem.XRObject;
			return ParameterValueProcessor.ConverterValue(value, parameter.Type, parameter.MultiValue);
		}
	}
}
