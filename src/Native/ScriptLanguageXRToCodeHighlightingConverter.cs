/*
 * Maps a report script language to the short name used for code highlighting. The class serves as
 * both the converter and its own markup extension.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Markup;
    using DevExpress.XtraReports;
    public class ScriptLanguageXRToCodeHighlightingConverter : MarkupExtension, IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            // CSharp and any value not listed fall through to "C#". VisualBasic maps to "VB" and
            // JScript to "JS". The cast throws when the value is null.
            switch((ScriptLanguage)value) {
                case ScriptLanguage.CSharp:
                    break;
                case ScriptLanguage.VisualBasic:
                    return "VB";
                case ScriptLanguage.JScript:
                    return "JS";
            }
            return "C#";
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }
    }
}
