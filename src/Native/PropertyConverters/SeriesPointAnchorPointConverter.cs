/*
 * Unwraps an AnchorPointSeriesPointItem to the SeriesPoint it holds for display, and returns
 * edited values unchanged on the way back.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraCharts;
using DevExpress.XtraCharts.Native;
namespace DevExpress.Xpf.Reports.UserDesigner.Native.PropertyConverters {
	class SeriesPointAnchorPointConverter : TypeConverter, IXRPropertyConverter {
		public Type PropertyType { get { return typeof(AnchorPointSeriesPointItem); } }
		public Type VirtualPropertyType { get { return typeof(SeriesPoint); } }
		public object Convert(object value, object owner) {
			// The cast throws on null or on any other type, so the property must always hold an
			// AnchorPointSeriesPointItem.
			return ((AnchorPointSeriesPointItem)value).Point;
		}
		public object ConvertBack(object value, object owner) {
			return value;
		}
	}
}
