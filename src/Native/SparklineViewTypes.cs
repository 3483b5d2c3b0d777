/*
 * Gives XAML a list with one newly created sparkline view for each SparklineViewType value, in the
 * order Enum.GetValues returns them.
 */
using System;
using System.Linq;
using System.Windows.Markup;
using DevExpress.Sparkline;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class SparklineViewTypes : MarkupExtension {
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return Enum.GetValues(typeof(SparklineViewType))
                .Cast<SparklineViewType>()
                .Select(x => SparklineViewBase.CreateView(x))
                .ToList();
        }
    }
}
