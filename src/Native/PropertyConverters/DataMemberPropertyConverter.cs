/*
 * Converts a report element's data member string into a BindingData that pairs the member with its
 * data source, and converts it back to the plain member name. Convert finds the data container
 * from the owner, using a diagram item's report object in place of the item, and prefers the
 * container's effective data source. ConvertBack keeps only the member.
 */
using System;
using System.ComponentModel;
using DevExpress.Data;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Native.ReportExtensions;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.XtraReports.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.PropertyConverters {
    public class DataMemberPropertyConverter : TypeConverter, IXRPropertyConverter {
        public Type PropertyType { get { return typeof(string); } }
        public Type VirtualPropertyType { get { return typeof(BindingData); } }
        public object Convert(object value, object owner) {
            var member = value as string;
            if(string.IsNullOrEmpty(member)) {
                return null;
            }
            // An owner that is not a data container leaves this null, and Convert then returns
            // null.
            var dataContainer = (owner is DiagramItem ? ((IXRDiagramItem)owner).XRObject : owner).With(x => x as IDataContainerBase);
            if(dataContainer is IDataContainer) {
                return new BindingData(((IDataContainer)dataContainer).GetEffectiveDataSource(), member);
            }
            return dataContainer.With(x => new BindingData(x.DataSource, member));
        }
        public object ConvertBack(object value, object owner) {
            var bindingData = value as BindingData;
            if(bindingData != null) {
                return bindingData.Member;
            }
            // Any value that is not a string, including null, becomes an empty string.
            return value.With(x => x as string) ?? "";
        }
    }
}
