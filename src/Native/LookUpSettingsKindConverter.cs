/*
 * The kind of a parameter's look-up settings as its LookUpSettings editor picks it: none (0), a static
 * list (1) or a dynamic list (2). The value may come as the row's model of the settings; a kind picked
 * gives new settings of that kind.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Diagram.Core;
using DevExpress.XtraReports.Parameters;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class LookUpSettingsKindConverter : MarkupExtension, IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            var model = value as SelectionModel<LookUpSettings>;
            var settings = model != null ? model.SelectedItems.FirstOrDefault() : value as LookUpSettings;
            return settings is StaticListLookUpSettings ? 1 : settings is DynamicListLookUpSettings ? 2 : 0;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            switch(value as int? ?? 0) {
                case 1: return new StaticListLookUpSettings();
                case 2: return new DynamicListLookUpSettings();
                default: return null;
            }
        }
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }
    }
}
