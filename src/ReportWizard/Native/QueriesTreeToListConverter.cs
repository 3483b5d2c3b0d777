/*
 * One-way converter, usable as a markup extension, that flattens a sequence of
 * MasterDetailQueryInfo into an array. The array holds each query plus every query reachable
 * through checked relations, without duplicates.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Mvvm.Native;
using DevExpress.XtraReports.Wizards;
namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Native {
    public class QueriesTreeToListConverter : MarkupExtension, IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            // Any value that is not such a sequence converts to null through With. Distinct drops
            // a query reached along more than one path, using default equality.
            return (value as IEnumerable<MasterDetailQueryInfo>)
                .With(x =>
                x.Flatten(q => q.Relations.Where(r => r.Checked)).Distinct().ToArray());
        }
        /// <summary>
        /// Only the forward direction is supported, so the binding must not write back.
        /// </summary>
        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }
    }
}
