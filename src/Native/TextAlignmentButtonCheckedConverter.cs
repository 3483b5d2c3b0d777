/*
 * Marks an alignment toggle button as checked when the bound value equals the alignment set on the
 * converter. Static Equals compares boxed enum values by type and value, so only the same
 * TextAlignment gives true.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using DevExpress.XtraPrinting;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class TextAlignmentButtonCheckedConverter : IValueConverter {
        public TextAlignment TextAlignment { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            return Equals(value, TextAlignment);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
    }
}
