/*
 * Shows a column's summary options (or a master-detail summary row) as one checkable item per
 * summary function (those given beside it, in the multi-value form): checking an item adds its
 * function to the column's set, unchecking removes it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Wizards;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Native {
    /// <summary>
    /// ProvideValue returns this same instance, so XAML can use the converter inline as a markup
    /// extension.
    /// </summary>
    public class SummaryFunctionsConverter : MarkupExtension, IValueConverter, IMultiValueConverter {
        /// <summary>
        /// Each option reads and writes the set it was given, not a copy, so checking an item
        /// changes the column's own set directly and ConvertBack is never needed.
        /// </summary>
        public class SummaryFunctionOption {
            readonly HashSet<SummaryFunc> options;
            public SummaryFunctionOption(HashSet<SummaryFunc> options, SummaryFunc function) {
                this.options = options;
                Function = function;
            }
            public SummaryFunc Function { get; private set; }
            public bool IsChecked {
                get { return options.Contains(Function); }
                set { if(value) options.Add(Function); else options.Remove(Function); }
            }
        }
        /// <summary>
        /// The default functions and their order, used when no other sequence is supplied.
        /// </summary>
        static readonly SummaryFunc[] functions = { SummaryFunc.Sum, SummaryFunc.Avg, SummaryFunc.Min, SummaryFunc.Max, SummaryFunc.Count };
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            return Convert(value, functions);
        }
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
            // values[0] is the summary object; when values[1] is not a sequence of functions, all
            // five defaults are used.
            return Convert(values[0], values[1] as IEnumerable<SummaryFunc> ?? functions);
        }
        static object Convert(object value, IEnumerable<SummaryFunc> functions) {
            // Any other value, null included, yields null. Example: options holding {Sum} give
            // five items with only Sum checked; checking Max adds Max to that set.
            var options = value is ColumnInfoSummaryOptions ? ((ColumnInfoSummaryOptions)value).Options : value is ColumnSummaries ? ((ColumnSummaries)value).Summaries : null;
            return options == null ? null : functions.Select(x => new SummaryFunctionOption(options, x)).ToArray();
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }
    }
}
