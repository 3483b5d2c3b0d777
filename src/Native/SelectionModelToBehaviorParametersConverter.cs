/*
 * Makes the parameters of a SyncPropertyBehavior in XAML, which can't call their constructor: the bound
 * selection model and the property path that the converter parameter names. Without a selection there
 * are none, so the behavior clears and disables its editor.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Diagram.Core;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public class SelectionModelToBehaviorParametersConverter : MarkupExtension, IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            var selectionModel = value as SelectionModel<IDiagramItem>;
            return selectionModel == null ? null : new SyncPropertyBehavior.BehaviorParameters(selectionModel, (string)parameter);
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }
    }
}
