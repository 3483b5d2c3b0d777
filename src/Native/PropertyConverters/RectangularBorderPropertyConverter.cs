/*
 * Passes chart RectangularBorder values through unchanged both ways; the expandable base lets the
 * grid list the border's sub-properties.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.PropertyConverters {
	public class RectangularBorderPropertyConverter : ExpandableObjectConverter, IXRPropertyConverter {
		public Type PropertyType { get { return typeof(RectangularBorder); } }
		public Type VirtualPropertyType { get { return typeof(RectangularBorder); } }
		public object Convert(object value, object owner) { return value; }
		public object ConvertBack(object value, object owner) { return value; }
	}
}
