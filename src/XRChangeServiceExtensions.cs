/*
 * Lets callers name a component property with a lambda instead of a string. Each overload extracts
 * the property name from the expression and forwards it, with the component and the value, to the
 * change service.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using DevExpress.Utils;
using DevExpress.Mvvm.Native;

namespace DevExpress.Xpf.Reports.UserDesigner {
	public static class XRChangeServiceExtensions {
		/// <summary>
		/// Chosen over the object overload when the value's static type is a component. Both
		/// overloads do the same work here, and a null expression fails the guard before any name
		/// is read.
		/// </summary>
		public static void SetProperty<T>(this IXRChangeService changes, T component, Expression<Func<T, object>> propertyExpression, IComponent value) where T : class, IComponent {
			Guard.ArgumentNotNull(propertyExpression, "propertyExpression");
			string name = ExpressionHelper.GetPropertyName(propertyExpression);
			changes.SetProperty(component, name, value);
		}
		public static void SetProperty<T>(this IXRChangeService changes, T component, Expression<Func<T, object>> propertyExpression,object value) where T : class, IComponent {
			Guard.ArgumentNotNull(propertyExpression, "propertyExpression");
			string name = ExpressionHelper.GetPropertyName(propertyExpression);
			changes.SetProperty(component, name, value);
		}
	}
}
