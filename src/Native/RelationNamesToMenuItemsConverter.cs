/*
 * Builds the menu of detail-report choices for a report control. The menu starts with a fixed "no
 * relation" item, followed by one quoted item for each list-typed data member of the control's
 * report whose items have properties. Every item binds to the diagram's insert-detail-report
 * command. Its command parameter is the relation's full name, or null for the first item.
 * GetRelationNames finds the names by querying a temporary data context against the report's
 * effective data source and data member.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Windows.Data;
    using DevExpress.Data.Browsing;
    using DevExpress.Xpf.Bars;
    using DevExpress.XtraReports.Localization;
    using DevExpress.XtraReports.Native;
    using DevExpress.XtraReports.Native.Data;
    using DevExpress.XtraReports.UI;
    
    public class RelationNamesToMenuItemsConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            ObjectNameCollection relationNames = GetRelationNames(value as XRControl);
            BarItemCollection result = new BarItemCollection();
            // The no-relation item is always first. When the value is not an XRControl or no
            // relations are found, it is the only item and no separator follows.
            result.Add(CreateMenuItem(ReportLocalizer.GetString(ReportStringId.UD_NoRelation), null));
            if ((object)relationNames == null || relationNames.Count == 0) {
                return result;
            }
            result.Add(new BarItemSeparator());
            foreach(ObjectName name in relationNames) {
                // The display name is wrapped in double quotes, so Orders is shown as "Orders",
                // while the full name goes to the command parameter.
                result.Add(CreateMenuItem(string.Format("\"{0}\"", name.DisplayName), name.FullName));
            }
            return result;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
        private BarButtonItem CreateMenuItem(string content, string commandParameter = null) {
            BarButtonItem res = new BarButtonItem();
            res.Content = content;
            // The binding has no explicit source, so the path resolves against the data context
            // the bar item gets where it is placed.
            res.SetBinding(BarItem.CommandProperty, new System.Windows.Data.Binding("Diagram.XRCommands.InsertDetailReport"));
            res.CommandParameter = commandParameter;
            res.Glyph = ReportDesignerImageLoader.GetImageSource("BandIcons/DetailReport");
            return res;
        }
        private ObjectNameCollection GetRelationNames(XRControl control) {
            if (control == null) {
                return null;
            }
            // A report is used directly; any other control falls back to the report it belongs to,
            // which may be null.
            XtraReportBase xtraReport = (control as XtraReportBase) ?? control.Report;
            if (xtraReport == null) {
                return null;
            }
            object source = ReportHelper.GetEffectiveDataSource(xtraReport);
            string str = xtraReport.DataMember;
            // The temporary context is disposed when the list is returned.
            using (DataContext tempContext = new DataContext(true)) {
                // The filter keeps only properties of the data member whose type is a list type.
                PropertyDescriptorCollection itemProperties = tempContext.GetItemProperties(source, str, (type) => {
                    return ListTypeHelper.IsListType(type);
                });
                ObjectNameCollection list = new ObjectNameCollection();
                foreach (System.ComponentModel.PropertyDescriptor descriptor in itemProperties) {
                    ObjectName name = XRDataContext.CreateObjectName(source, str, descriptor.Name);
                    if (name != null) {
                        // A list property is kept only when its items expose at least one
                        // property, so an empty item shape produces no menu entry.
                        PropertyDescriptorCollection props = tempContext.GetListItemProperties(source, name.FullName);
                        if (props.Count > 0) {
                            list.Add(name);
                        }
                    }
                }
                return list;
            }
        }
    }
    
    public class RelationNamesToMenuItemsConverterExtension : System.Windows.Markup.MarkupExtension {
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return new RelationNamesToMenuItemsConverter();
        }
    }
}
