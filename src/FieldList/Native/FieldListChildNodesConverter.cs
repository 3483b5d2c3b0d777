using System;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Xpf.Grid;

namespace DevExpress.Xpf.Reports.UserDesigner.FieldList.Native {
    // A node's children in the expression editor's field list, as the list's child nodes selector picks them
    // (a calculated field's own node is left out of its expression's list).
    public class FieldListChildNodesConverter : MarkupExtension, IMultiValueConverter {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            var node = values[0] as FieldListNodeBase;
            var selector = values[1] as IChildNodesSelector;
            return node == null ? null : selector != null ? selector.SelectChildren(node) : node.Children;
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotSupportedException();
        }
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }
    }
}
