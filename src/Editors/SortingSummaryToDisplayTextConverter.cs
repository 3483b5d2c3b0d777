/*
 * Turns a value holding a selection of group sorting summaries into display text. It uses the
 * TypeDescriptor converter of the underlying summary. Any other value passes through unchanged,
 * and conversion back is not supported.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using DevExpress.Diagram.Core;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class SortingSummaryToDisplayTextConverter : System.Windows.Data.IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            var container = value as SelectionModel<XRGroupSortingSummary>;
            // Values that are not a selection model of sorting summaries are returned unchanged,
            // so null also comes back as null.
            if(container == null)
                return value;

            var summaries = SelectionModelHelper<IDiagramItem, XRGroupSortingSummary>.GetUnderlyingItem(container);
            return TypeDescriptor.GetConverter(summaries).ConvertToString(summaries);

        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            // One-way only: any attempt to push display text back into the model throws.
            throw new NotImplementedException();
        }
    }

    public class SortingSummaryToDisplayTextConverterExtension : MarkupExtension<SortingSummaryToDisplayTextConverter> { }
}
