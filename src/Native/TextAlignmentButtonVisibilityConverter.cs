/*
 * Hides an alignment button when the bound collection lists the converter's alignment as hidden,
 * and shows it otherwise.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using DevExpress.XtraPrinting;
using TextAlignment = DevExpress.XtraPrinting.TextAlignment;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class TextAlignmentButtonVisibilityConverter : IValueConverter {
        public TextAlignment TextAlignment { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            var hiddenAlignments = value as ICollection<TextAlignment>;
            // Anything that is not an ICollection<TextAlignment>, null included, collapses the
            // button instead of showing it.
            if(hiddenAlignments == null)
                return Visibility.Collapsed;
            return hiddenAlignments.Contains(TextAlignment) ? Visibility.Collapsed : Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
    }
}
