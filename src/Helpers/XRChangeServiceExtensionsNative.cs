/*
 * Turns a lambda property selector into a property name and passes the change to the change
 * service's name-based SetProperty, so callers avoid hard-coded property strings.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using DevExpress.Mvvm.Native;
using DevExpress.Utils;

namespace DevExpress.Xpf.Reports.UserDesigner.Helpers {
    public static class XRChangeServiceExtensionsNative {
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void SetPropertyUnsafe<T>(this IXRChangeService changes, T component, Expression<Func<T, object>> propertyExpression, object value) {
            // A null expression throws here, before any name lookup or change.
            Guard.ArgumentNotNull(propertyExpression, "propertyExpression");
            string propertyName = ExpressionHelper.GetPropertyName(propertyExpression);
            changes.SetProperty(component, propertyName, value);
        }
    }
}
