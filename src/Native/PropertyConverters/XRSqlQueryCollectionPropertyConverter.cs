/*
 * Shows a SqlQueryCollection property in the designer's property grid as a fixed caption and
 * replaces its value with an XRSqlQueryCollection built on the same data source. PropertyType and
 * VirtualPropertyType pair the real type with the substituted type, and conversion only runs one
 * way.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using DevExpress.Utils.Design;
using DevExpress.DataAccess.Sql;
using DevExpress.Xpf.Reports.UserDesigner.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.Native.PropertyConverters {
    public class XRSqlQueryCollectionPropertyConverter : TypeConverter, IXRPropertyConverter {
        public Type PropertyType {
            get { return typeof(SqlQueryCollection); }
        }

        public Type VirtualPropertyType {
            get { return typeof(XRSqlQueryCollection); }
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
            if(destinationType == typeof(string)) {
                // Every value, including null, gets the same label, so the grid never lists the
                // queries in the caption.
                return CollectionTypeConverter.DisplayName;
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public object Convert(object value, object owner) {
            // The cast throws if the value is not a SqlQueryCollection, and a null value fails
            // when DataSource is read.
            var realValue = (SqlQueryCollection)value;
            var datasource = realValue.DataSource;
            return new XRSqlQueryCollection(datasource);
        }

        public object ConvertBack(object value, object owner) {
            // The wrapper from Convert already edits the data source's own Queries list in place,
            // so this method always throws.
            throw new NotSupportedException();
        }
    }
}
