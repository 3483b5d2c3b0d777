/*
 * Passes parameter binding name strings through unchanged both ways, letting the property join the
 * designer's converter scheme without any translation.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.PropertyConverters {
	public class ParameterBindingNameConverter : TypeConverter, IXRPropertyConverter {
		public Type PropertyType { get { return typeof(String); } }
		public Type VirtualPropertyType { get { return typeof(String); } }
		public object Convert(object value, object owner) {
			return value;
		}
		public object ConvertBack(object value, object owner) {
			return value;
		}
	}
}
