/*
 * Declares XtraReport as both the real and the virtual type of a property and passes values
 * through unchanged in both directions, so the report object itself is edited.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.PropertyConverters {
    public class ReportSourcePropertyConverter : TypeConverter, IXRPropertyConverter {
        public Type PropertyType { get { return typeof(XtraReport); } }
        public Type VirtualPropertyType { get { return typeof(XtraReport); } }
        public object Convert(object value, object owner) {
            return value;
        }
        public object ConvertBack(object value, object owner) {
            return value;
        }
    }
}
