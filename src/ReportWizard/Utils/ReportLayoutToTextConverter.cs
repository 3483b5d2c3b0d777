/*
 * Turns a ReportLayout value into the localized caption shown beside each layout option in the
 * report wizard. Each of the eight handled layouts maps to its own ReportDesignerStringId entry,
 * resolved by GetString on every call. The culture argument is not consulted. The converter
 * handles the same layouts as ReportLayoutToImageSourceConverter and throws the same way for any
 * other value.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using DevExpress.Xpf.Reports.UserDesigner.Localization;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraReports.Wizards;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Utils {
    public class ReportLayoutToTextConverter : MarkupExtension<ReportLayoutToTextConverter>, IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            // A value that is not a boxed ReportLayout makes this cast throw before the switch is
            // reached.
            var reportLayout = (ReportLayout)value;
            switch(reportLayout) {
                case ReportLayout.Stepped:
                    return ReportDesignerStringId.ReportWizard_ChooseReportLayout_Stepped.GetString();
                case ReportLayout.Outline1:
                    return ReportDesignerStringId.ReportWizard_ChooseReportLayout_Outline1.GetString();
                case ReportLayout.Outline2:
                    return ReportDesignerStringId.ReportWizard_ChooseReportLayout_Outline2.GetString();
                case ReportLayout.AlignLeft1:
                    return ReportDesignerStringId.ReportWizard_ChooseReportLayout_AlignLeft1.GetString();
                case ReportLayout.AlignLeft2:
                    return ReportDesignerStringId.ReportWizard_ChooseReportLayout_AlignLeft2.GetString();
                case ReportLayout.Columnar:
                    return ReportDesignerStringId.ReportWizard_ChooseReportLayout_Columnar.GetString();
                case ReportLayout.Tabular:
                    return ReportDesignerStringId.ReportWizard_ChooseReportLayout_Tabular.GetString();
                case ReportLayout.Justified:
                    return ReportDesignerStringId.ReportWizard_ChooseReportLayout_Justified.GetString();
                default:
                    // An unhandled or undefined enum value ends here, and its number or name
                    // appears in the message.
                    throw new NotSupportedException(string.Format("The {0} report layout is not supported.", reportLayout));
            }
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            // A caption cannot be mapped back to a layout, so binding back always throws.
            throw new NotSupportedException();
        }
    }
}
