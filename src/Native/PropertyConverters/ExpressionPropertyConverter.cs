/*
 * Translates expression strings between their stored form and their display form through the
 * owning component's IDisplayNamePropertyContainer. Null passes through untouched in both
 * directions.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraReports.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.PropertyConverters {
	public class ExpressionPropertyConverter : TypeConverter, IXRPropertyConverter {
		public Type PropertyType { get { return typeof(string); } }
		public Type VirtualPropertyType { get { return typeof(string); } }
		public object Convert(object value, object owner) {
			return value == null ? null : GetDisplayNamePropertyContainer(owner).GetDisplayPropertyValue((string)value);
		}
		public object ConvertBack(object value, object owner) {
			return value == null ? null : GetDisplayNamePropertyContainer(owner).GetRealPropertyValue((string)value);
		}
		IDisplayNamePropertyContainer GetDisplayNamePropertyContainer(object owner) {
			// The owner must be an XRComponentDiagramItem whose XRObject implements
			// IDisplayNamePropertyContainer; otherwise one of the casts throws.
			return (IDisplayNamePropertyContainer)((XRComponentDiagramItem)owner).XRObject;
		}
	}
}
