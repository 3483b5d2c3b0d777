/*
 * Converts a node from the chart designer's element tree into the context menu it should show.
 * Annotation, series and indicator collection nodes each get a popup menu built from a
 * DataTemplate that is looked up by a theme key. Any other value, including null, yields null, so
 * the node gets no menu. The conversion is one-way. The companion markup extension lets XAML
 * create the converter inline.
 */
using System;
using System.Windows.Data;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core.Serialization;
using System.Windows;
using System.Globalization;
using System.Windows.Markup;
using DevExpress.Xpf.Reports.UserDesigner.Themes;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Utils.Themes;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
    public class ChartDesignerNodeContextMenuConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            if(value is ChartAnnotationCollectionNode)
                return FindMenu(ChartDesignerThemeKeys.PopupAddAnnotationTemplate);
            if(value is ChartSeriesCollectionNode)
                return FindMenu(ChartDesignerThemeKeys.PopupAddSeriesTemplate);
            if(value is SeriesIndicatorCollectionNode)
                return FindMenu(ChartDesignerThemeKeys.PopupAddIndicatorTemplate);
            return null;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Uses a new, unattached FrameworkElement only as a starting point for TryFindResource.
        /// Without a parent tree, the lookup reaches only application and theme resources. It
        /// returns null when the template is missing. Otherwise it loads a new popup instance from
        /// the template, so each conversion produces a separate menu.
        /// </summary>
        BarPopupExpandable FindMenu(ChartDesignerThemeKeys key) {
            FrameworkElement c = new FrameworkElement();
            var template = (DataTemplate)c.TryFindResource(new ChartDesignerThemeKeysExtension { ResourceKey = key });
            if(template == null)
                return null;
            return TemplateHelper.LoadFromTemplate<BarPopupExpandable>(template);
        }
    }
    public class ChartDesignerNodeContextMenuConverterExtension : MarkupExtension {
        public override object ProvideValue(IServiceProvider serviceProvider) {
            // Returns a new converter for each place it is used in XAML.
            return new ChartDesignerNodeContextMenuConverter();
        }
    }
}
