/*
 * Puts a property of the item itself into the property list of the item's report object: it
 * takes the place of the object's property of the same name (keeping that property's attributes),
 * or is added when the object has no such property.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public static class ModelPropertyHelper {
		public static IEnumerable<PropertyDescriptor> InjectProperty<T, TProperty>(this IEnumerable<PropertyDescriptor> properties, T item, Expression<Func<T, TProperty>> property) {
			string name = ((MemberExpression)property.Body).Member.Name;
			var descriptor = TypeDescriptor.GetProperties(item != null ? item.GetType() : typeof(T))[name];
			if(descriptor == null)
				throw new ArgumentException(string.Format("{0} has no property {1}.", typeof(T), name), "property");
			return properties.InjectProperty(descriptor, true);
		}
	}
}
