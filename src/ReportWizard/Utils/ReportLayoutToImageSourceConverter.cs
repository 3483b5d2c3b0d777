/*
 * Maps a ReportLayout value to the preview image for that layout choice in the report wizard. Each
 * picture is loaded from the designer's image resources under a Wizard/ path named after the
 * layout. The converter can be used directly in XAML as a markup extension, and it works one way
 * only.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraReports.Wizards;

namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Utils {
    public class ReportLayoutToImageSourceConverter : MarkupExtension<ReportLayoutToImageSourceConverter>, IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            // The cast throws if the value is not a boxed ReportLayout; the switch handles eight
            // layouts.
            var reportLayout = (ReportLayout)value;
            switch(reportLayout) {
                case ReportLayout.Stepped:
                    return ReportDesignerImageLoader.GetImageSource("Wizard/Stepped");
                case ReportLayout.Outline1:
                    return ReportDesignerImageLoader.GetImageSource("Wizard/Outline1");
                case ReportLayout.Outline2:
                    return ReportDesignerImageLoader.GetImageSource("Wizard/Outline2");
                case ReportLayout.AlignLeft1:
                    return ReportDesignerImageLoader.GetImageSource("Wizard/AlignLeft1");
                case ReportLayout.AlignLeft2:
                    return ReportDesignerImageLoader.GetImageSource("Wizard/AlignLeft2");
                case ReportLayout.Columnar:
                    return ReportDesignerImageLoader.GetImageSource("Wizard/Columnar");
                case ReportLayout.Tabular:
                    return ReportDesignerImageLoader.GetImageSource("Wizard/Tabular");
                case ReportLayout.Justified:
                    return ReportDesignerImageLoader.GetImageSource("Wizard/Justified");
                default:
                    // Any other value, such as an undefined integer cast to ReportLayout, raises
                    // NotSupportedException naming that value.
                    throw new NotSupportedException(string.Format("The {0} report layout is not supported.", reportLayout));
            }
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            // An image cannot be turned back into a layout, so this always throws.
            throw new NotSupportedException();
        }
    }
}
