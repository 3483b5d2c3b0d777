/*
 * Produces the description text for the item selected in an expression editor from two bound
 * values: the selected item and the matching field list node. Items outside the fields category
 * get their standard formatted description. Fields get a text built from their type and, when
 * present, the data source description of the node.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    using System;
    using System.Text;
    using System.Globalization;
    using System.Windows.Data;
    using System.Windows.Markup;
    using DevExpress.Data.Controls.ExpressionEditor;
    using DevExpress.DataAccess.Native.ExpressionEditor;
    using DevExpress.Xpf.DataAccess.Native.Editors;
    using DevExpress.Xpf.Reports.UserDesigner.FieldList;
    using DevExpress.Xpf.Reports.UserDesigner.FieldList.Native;
    using DevExpress.Xpf.Reports.UserDesigner.Localization;
    using DevExpress.XtraReports.Localization;

    public class SelectedOperatorToDescriptionConverter : IMultiValueConverter {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
            // An unset or null first binding gives no description.
            if(values[0] == null || values[0] == System.Windows.DependencyProperty.UnsetValue) {
                return null;
            }
            ColumnInfo columnInfo = values[0] as ColumnInfo;
            // Only a ColumnInfo whose category equals the localized fields caption takes the field
            // path. Any other item must be an ItemInfoBase, or the cast throws.
            if(columnInfo == null || 
               columnInfo.Category != ReportDesignerLocalizer.GetString(ReportDesignerStringId.ExpressionEditor_Fields_Caption)) {
                return ItemDescriptionHelper.FormatDescription((ItemInfoBase)values[0]);
            }
            // The field path also needs the second value, the field list node, which must be a
            // FieldListNodeBase.
            if(values[1] == null || values[1] == System.Windows.DependencyProperty.UnsetValue) {
                return null;
            }
            FieldListNodeBase fieldListNodeBase = (FieldListNodeBase)values[1];
            StringBuilder sb = new StringBuilder();
            // List nodes skip the type line. For other nodes, the column type is formatted into
            // the field description prefix.
            if(!fieldListNodeBase.IsListNode()) {
                sb.AppendLine(string.Format(
                    ExpressionEditorContextHelper.FieldDescriptionPrefix,
                    columnInfo.Type.ToString()));
            }
            // The data source caption and the description are appended only when the description
            // is non-empty, so a list node without one yields an empty string.
            if(!string.IsNullOrEmpty(fieldListNodeBase.Description)) {
                sb.AppendLine(ReportLocalizer.GetString(ReportStringId.DetailReport_DataSource));
                sb.Append(fieldListNodeBase.Description);
            }
            return sb.ToString();
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
    }
    public class SelectedOperatorToDescriptionConverterExtension : MarkupExtension {
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return new SelectedOperatorToDescriptionConverter();
        }
    }
}
