/*
 * Enumerates keys for three chart designer popup templates.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Themes {
	public enum ChartDesignerThemeKeys {
		PopupAddAnnotationTemplate,
		PopupAddIndicatorTemplate,
		PopupAddSeriesTemplate
	}
}
