/*
 * Converts a report into the choices for a target-band selector: a leading null entry followed by
 * each group header and detail band from AllBands, in AllBands order. Each entry is wrapped in an
 * item whose ToString shows the band name or a localized null text. The conversion is one-way.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class TargetBandsConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            // The null yielded first becomes the "no band" choice. A value that is not an
            // XtraReport makes the cast yield null, and reading AllBands then throws.
            return LinqExtensions.Yield<Band>(null)
                .Concat((value as XtraReport).AllBands.Where(x => x is GroupHeaderBand || x is DetailBand))
                .Select(x => new TargetBandItem(x))
                .ToArray();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }

        class TargetBandItem {
            readonly Band targetBand;

            public TargetBandItem(Band targetBand) {
                this.targetBand = targetBand;
            }

            public Band TargetBand { get { return targetBand; } }

            public override string ToString() {
                // With returns null for the null entry or a null name, so those show the localized
                // null-value text.
                return targetBand.With(x => x.Name) ?? ReportDesignerLocalizer.GetString(ReportDesignerStringId.Editors_NullValue_Text);
            }
        }
    }
}
