/*
 * Value converters for chart designer bindings, each usable directly as a markup extension in
 * XAML. One turns three boolean inputs into a Visibility; the other maps the three-state
 * DefaultBoolean onto a nullable bool in both directions.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Mvvm.UI;
using DevExpress.Utils;

namespace DevExpress.Xpf.Reports.UserDesigner.ChartDesigner.Native {
    public class ChartStructureItemButtonVisibilityConverter:IMultiValueConverter {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            // Any null or unset input, such as a binding not yet resolved, collapses the button
            // before the casts below run.
            if(values.Any(x => (x == null) || (x == DependencyProperty.UnsetValue))) {
                return Visibility.Collapsed;
            }
            bool isEnabled = (bool)values[0];
            bool isGridSelected = (bool)values[1];
            bool isContainsValidElements = (bool)values[2];
            // True only when valid elements exist and then when either the button is enabled or
            // the grid is selected. For example, enabled false, selected true and valid true gives
            // true, while valid false always gives false.
            bool isVisible = isContainsValidElements && (isEnabled ? true : isGridSelected);
            // The boolean-to-visibility converter turns the result into a Visibility and also
            // receives the converter parameter.
            BooleanToVisibilityConverter visibilityConverter = new BooleanToVisibilityConverter();
            return visibilityConverter.Convert(isVisible, targetType, parameter, culture);
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotSupportedException();
        }
    }
    public class ChartStructureItemButtonVisibilityConverterExtension:MarkupExtension {
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return new ChartStructureItemButtonVisibilityConverter();
        }
    }
    public class DefaultBooleanToBooleanConverter:MarkupExtension, IValueConverter {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            var rawValue = (DefaultBoolean)value;
            // Default becomes null, True becomes true and False becomes false; ConvertBack
            // reverses this exactly, with null going back to Default.
            return rawValue == DefaultBoolean.Default ? null : (bool?)(rawValue == DefaultBoolean.True);
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            var boolValue = (bool?)value;
            return boolValue == null ?
                DefaultBoolean.Default :
                (boolValue.Value == true ? DefaultBoolean.True : DefaultBoolean.False);
        }
        public override object ProvideValue(IServiceProvider serviceProvider) {
            // The extension instance itself serves as the converter.
            return this;
        }
    }
}
