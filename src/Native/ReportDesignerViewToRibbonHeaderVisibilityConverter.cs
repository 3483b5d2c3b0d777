/*
 * Shows the ribbon header only while the bound designer view is the classic view and collapses it
 * for anything else.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Xpf.Ribbon;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
	public class ReportDesignerViewToRibbonHeaderVisibilityConverter : IValueConverter {
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			// Null or any other view type collapses the header; types derived from
			// ReportDesignerClassicView also count as classic.
			return value is ReportDesignerClassicView ? RibbonHeaderVisibility.Visible : RibbonHeaderVisibility.Collapsed;
		}
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotSupportedException();
		}
	}
	public class ReportDesignerViewToRibbonHeaderVisibilityConverterExtension : MarkupExtension<ReportDesignerViewToRibbonHeaderVisibilityConverter> { }
}
