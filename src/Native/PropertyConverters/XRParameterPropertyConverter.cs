/*
 * Declares Parameter as both the real and the virtual type of a property and passes values through
 * unchanged in both directions, so the parameter object itself is edited.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraReports.Parameters;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.PropertyConverters {
    public class XRParameterPropertyConverter : TypeConverter, IXRPropertyConverter {
        public Type PropertyType { get { return typeof(Parameter); } }
        public Type VirtualPropertyType { get { return typeof(Parameter); } }
        public object Convert(object value, object owner) {
            return value;
        }
        public object ConvertBack(object value, object owner) {
            return value;
        }
    }
}
