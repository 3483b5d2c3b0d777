/*
 * Turns a diagram selection model into the report object behind it, for use in WPF bindings. The
 * companion markup extension lets XAML create the converter inline. Conversion works in one
 * direction only.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors.Native {
    public class SelectionModelToXRObjectConverter : IValueConverter {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            var model = value as IMultiModel;
            if(model == null)
                return null;
            // A non-null model must wrap an XRObjectDiagramItem, because any other underlying item
            // makes this cast throw.
            return ((XRObjectDiagramItem)model.GetUnderlyingItem()).XRObject;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            throw new NotSupportedException();
        }
    }

    public class SelectionModelToXRObjectConverterExtension : MarkupExtension {
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return new SelectionModelToXRObjectConverter();
        }
    }
}
