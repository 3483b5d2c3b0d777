/*
 * Gives public static entry points for registering property converters, each forwarding straight
 * to XRProxyPropertyDescriptor. A converter can be registered by itself, or for one property named
 * either by a lambda or by a type and a property name.
 */
using System;
using System.Linq.Expressions;
using DevExpress.Xpf.Reports.UserDesigner.Native;

namespace DevExpress.Xpf.Reports.UserDesigner {
    public static class XRConverterRegistrator {
        public static void RegisterConverter(IXRPropertyConverter converter) {
            XRProxyPropertyDescriptor.RegisterConverter(converter);
        }
        /// <summary>
        /// The lambda only names the property, for example x =&gt; x.Text with T as XRLabel.
        /// </summary>
        public static void RegisterPropertyConverter<T>(Expression<Func<T, object>> propertyExpression, IXRPropertyConverter propertyConverter) {
            XRProxyPropertyDescriptor.RegisterPropertyConverter(propertyExpression, propertyConverter);
        }
        public static void RegisterPropertyConverter(Type type, string property, IXRPropertyConverter propertyConverter) {
            XRProxyPropertyDescriptor.RegisterPropertyConverter(type, property, propertyConverter);
        }
    }
}
