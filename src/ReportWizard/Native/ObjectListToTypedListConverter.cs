/*
 * Converter that is also its own markup extension. It passes values through unchanged toward the
 * target, and on the way back it builds a List of ObjectType from the edited value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;
namespace DevExpress.Xpf.Reports.UserDesigner.ReportWizard.Native {
    public class ObjectListToTypedListConverter : MarkupExtension, IValueConverter {
        public Type ObjectType { get; set; }
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            return value;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            // The list type is built at runtime from ObjectType, so ObjectType must be set before
            // ConvertBack runs.
            var typedListType = typeof(List<>).MakeGenericType(ObjectType);
            var typedList = (IList)Activator.CreateInstance(typedListType);
            // A List<object> is taken as is, and a single ObjectType instance becomes a one-item
            // list. Anything else, including null, leaves valueAsList null, so an empty typed list
            // is returned.
            var valueAsList = value as List<object> ?? (ObjectType.IsInstanceOfType(value) ? new List<object> { value } : null);
            if(valueAsList != null) {
                // Every element must be assignable to ObjectType, and the first one that is not
                // stops the conversion with an InvalidCastException before anything is added.
                var wrongType = valueAsList.FirstOrDefault(x => !ObjectType.IsAssignableFrom(x.GetType()));
                if(wrongType != null)
                    throw new InvalidCastException(string.Format("Unable To Cast Objects of type[base] to type[subclass]", wrongType.GetType(), ObjectType));
                valueAsList.ForEach(x => typedList.Add(x));
            }
            return typedList;
        }
        public override object ProvideValue(IServiceProvider serviceProvider) {
            return this;
        }
    }
}
