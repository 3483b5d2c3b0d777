/*
 * Shows a column's summary options as one checkable item per summary function: checking an item
 * adds its function to the column's options, unchecking removes it.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Wizards;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Native {
    public class SummaryFunctionsConverter : MarkupExtension, IValueConverter {
        public class SummaryFunctionOption {
            readonly ColumnInfoSummaryOptions options;
            public SummaryFunctionOption(ColumnInfoSummaryOptions options, SummaryFunc function) {
                this.options = options;
                Function = function;
            }
            public SummaryFunc Function { get; private set; }
            public bool IsChecked {
                get { return options.Options.Contains(Function); }
                set { if(value) options.Options.Add(Function); else options.Options.Remove(Function); }
            }
        }
        static readonly SummaryFunc[] functions = { SummaryFunc.Sum, SummaryFunc.Avg, SummaryFunc.Min, SummaryFunc.Max, SummaryFunc.Count };
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            var options = value as ColumnInfoSummaryOptions;
            return options == null ? null : functions.Select(x => new SummaryFunctionOption(options, x)).ToArray();
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }
    }
}
