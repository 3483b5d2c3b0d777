/*
 * A multi-value converter that decides whether a summary function's argument nodes are shown, from
 * the function name in values[0] and the child nodes in values[1]. The companion extension creates
 * it from XAML with an Inverse flag that flips the result.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Xpf.Reports.UserDesigner.FieldList;
using DevExpress.Xpf.Reports.UserDesigner.Localization;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
    public class SummaryFunctionToArgumentNodesVisibilityConverter : IMultiValueConverter {
        readonly bool inverse;
        public SummaryFunctionToArgumentNodesVisibilityConverter(bool inverse = false) {
            this.inverse = inverse;
        }
        public bool Inverse { get { return inverse; } }
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            // An unresolved binding always gives Collapsed, whatever the Inverse flag is.
            if(values.Any(x => x == DependencyProperty.UnsetValue))
                return Visibility.Collapsed;
            // With either input null, the nodes are hidden normally and shown when inverted.
            if(values.Any(x => x == null))
                return inverse ? Visibility.Visible : Visibility.Collapsed;
            // Both casts throw InvalidCastException if the bound values have other types.
            string functionName = (string)values[0];
            IEnumerable<FieldListNodeBase> children = (IEnumerable<FieldListNodeBase>)values[1];
            // Treated as the count case when the name equals the localized Count function name or
            // when there are no child nodes to offer as arguments.
            bool functionIsCount = functionName == null || functionName == ReportDesignerLocalizer.GetString(ReportDesignerStringId.FunctionNameCount) || children == null || !children.Any();
            // Example: "Sum" with two children and Inverse false gives false XOR false = false, so
            // Visible. The localized Count name with Inverse true gives true XOR true = false, so
            // also Visible.
            return functionIsCount ^ inverse ? Visibility.Collapsed : Visibility.Visible;
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotSupportedException();
        }
    }
    public class SummaryFunctionToArgumentNodesVisibilityConverterExtension : MarkupExtension {
        public bool Inverse { get; set; }
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return new SummaryFunctionToArgumentNodesVisibilityConverter(Inverse);
        }
    }
}
