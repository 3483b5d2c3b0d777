/*
 * Turns the designer's current view kind into a key gesture string, giving the gesture only while
 * the view kind equals ExpectedViewKind; the markup extension lets XAML declare a configured
 * converter inline.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class DesignerViewKindToKeyGestureConverter : IValueConverter {
        public string KeyGesture { get; set; }
        public ReportDesignerDocumentViewKind ExpectedViewKind { get; set; }

        #region IValueConverter Members
        /// <summary>
        /// A null or empty KeyGesture always yields null. The value must be a boxed
        /// ReportDesignerDocumentViewKind, because it is cast directly.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            if(string.IsNullOrEmpty(KeyGesture))
                return null;
            return (ReportDesignerDocumentViewKind)value == ExpectedViewKind ? KeyGesture : null;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            // Conversion runs one way only.
            throw new NotImplementedException();
        }
        #endregion
    }
    public class DesignerViewKindToKeyGestureConverterExtension : MarkupExtension {
        public string KeyGesture { get; set; }
        public ReportDesignerDocumentViewKind ExpectedViewKind { get; set; }
        /// <summary>
        /// Each use creates a new converter with both properties copied from the extension.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return new DesignerViewKindToKeyGestureConverter() { ExpectedViewKind = ExpectedViewKind, KeyGesture = KeyGesture };
        }
    }
}
