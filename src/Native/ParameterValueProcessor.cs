/*
 * Produces default values for parameter types and coerces incoming values to a parameter's type,
 * either as a single value or, for multi-value parameters, as a typed array. Conversion uses the
 * type's TypeConverter and leaves values that are already assignable to the target type as they
 * are.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using DevExpress.Mvvm.Native;
using DevExpress.Utils;
using DevExpress.XtraReports.Parameters;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    static class ParameterValueProcessor {
        public static object GetDefaultValue(Type type, bool multiValue = false, bool nullAsDefaultMultiValue = false) {
            Guard.ArgumentNotNull(type, nameof(type));
            // For a single value the result is the helper's default for the type. For multi-value
            // it is an empty typed array, such as int[0], or null when nullAsDefaultMultiValue is
            // set.
            if(!multiValue)
                return ParameterHelper.GetDefaultValue(type);
            if(!nullAsDefaultMultiValue)
                return Array.CreateInstance(type, 0);
            return null;
        }

        public static object ConverterValue(object value, Type parameterType, bool multiValue) {
            if (value == null) {
                // ConverterValue never passes nullAsDefaultMultiValue, so a null multi-value input
                // becomes an empty array.
                return GetDefaultValue(parameterType, multiValue);
            }
            var converter = TypeDescriptor.GetConverter(parameterType) ?? new TypeConverter();
            if (!multiValue) {
                return SafeConvert(value, parameterType, converter);
            }
            return ProcessMultiValue(value, parameterType, converter);
        }

        private static object ProcessMultiValue(object value, Type parameterType, TypeConverter converter) {
            // Strings are enumerable but count as one value, so "abc" becomes one element rather
            // than three characters.
            var enumerable = !(value is string) && value is IEnumerable ? value as IEnumerable : new[] { value };
            var valueList = enumerable.Cast<object>().Select(x => SafeConvert(x, parameterType, converter)).ToList();
            // ToArray with a type builds a typed array, such as int[] for int, and throws if any
            // element is not of that type.
            return new ArrayList(valueList).ToArray(parameterType);
        }

        private static object SafeConvert(object value, Type parameterType, TypeConverter converter) {
            return converter != null && !parameterType.IsAssignableFrom(value.GetType()) ? converter.ConvertFrom(value) : value;
        }
    }
}
