/*
 * The kind of a parameter's look-up settings as its EditableLookUpSettings editor picks it: none (0), a
 * static list (1) or a dynamic list (2). The value comes wrapped (LookUpSettingsWrapper); a kind picked
 * gives new settings of that kind, wrapped.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.XtraReports.Parameters;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class LookUpSettingsKindConverter : MarkupExtension, IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            var settings = value is LookUpSettingsWrapper ? ((LookUpSettingsWrapper)value).LookUpSettings : null;
            return settings is StaticListLookUpSettings ? 1 : settings is DynamicListLookUpSettings ? 2 : 0;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            switch(value as int? ?? 0) {
                case 1: return new LookUpSettingsWrapper(new StaticListLookUpSettings());
                case 2: return new LookUpSettingsWrapper(new DynamicListLookUpSettings());
                default: return new LookUpSettingsWrapper(null);
            }
        }
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }
    }
}
